/*
 * Defines createDbWhere, a closed set of three database-location cases: a local directory, an
 * Azure connection string, and a field-less non-local case. The type carries debugger views and
 * structural equality, ordering and hashing that check the case first and then compare its single
 * string ordinally. The rest of the file is F# async building blocks for database creation.
 * ExecuteCommandAsync runs a SqlCommand and yields CdeOk, several closures complete immediately
 * with a stored createDbResult, ShowCreateDbResultDialogs chains Tabbles_decl.disp() into
 * DbCreationContinuation, and DbNameExceptionHandler turns any exception into an async result.
 */
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Windows;

public static partial class mainSplit2
{
    public abstract partial class createDbWhere : IEquatable<createDbWhere>, IComparable<createDbWhere>, IComparable, IStructuralEquatable, IStructuralComparable
    {
        /// <summary>
        /// Case holding a local directory path; its constructor is internal, so instances come only
        /// from code in this assembly, and equality, ordering and hashing all key on the stored
        /// path.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerTypeProxy(typeof(LocalStorageView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class CdbwLocal : createDbWhere
        {
            /// <summary>
            /// Backing store for dbDir, read directly by the comparison and hashing members and by
            /// LocalStorageView; hidden in the debugger so the proxy view shows the public name
            /// instead.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string _dbDir;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(createDbWhere))]
            [DebuggerNonUserCode]
            internal CdbwLocal(string _dbDir)
            {
                this._dbDir = _dbDir;
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode]
            public string dbDir
            {
                [DebuggerNonUserCode]
                get
                {
                    return _dbDir;
                }
            }
        }

        /// <summary>
        /// Case holding an Azure connection string; the case tag used by the comparison members is
        /// 1, placing it after CdbwLocal (0) and before _CdbwNonLocal (2).
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerTypeProxy(typeof(AzureStorageView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class CdbwAzure : createDbWhere
        {
            /// <summary>
            /// Read directly by CompareTo, Equals, GetHashCode and AzureStorageView rather than
            /// through the property.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string _conStringConDb;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(createDbWhere))]
            [DebuggerNonUserCode]
            internal CdbwAzure(string _conStringConDb)
            {
                this._conStringConDb = _conStringConDb;
            }

            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            [DebuggerNonUserCode]
            public string conStringConDb
            {
                [DebuggerNonUserCode]
                get
                {
                    return _conStringConDb;
                }
            }
        }

        /// <summary>
        /// Field-less case: any two instances compare equal (CompareTo returns 0, Equals returns
        /// true) because only the case tag, 2, is checked.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerTypeProxy(typeof(NonLocalStorageView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        internal class _CdbwNonLocal : createDbWhere
        {
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(createDbWhere))]
            [DebuggerNonUserCode]
            internal _CdbwNonLocal()
            {
            }
        }

        /// <summary>
        /// Debugger proxy for CdbwLocal that shows dbDir under its public name while the raw field
        /// stays hidden.
        /// </summary>
        [SpecialName]
        internal class LocalStorageView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal createDbWhere.CdbwLocal _obj;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(createDbWhere))]
            [DebuggerNonUserCode]
            public LocalStorageView(createDbWhere.CdbwLocal obj)
            {
                _obj = obj;
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode]
            public string dbDir
            {
                [DebuggerNonUserCode]
                get
                {
                    return _obj._dbDir;
                }
            }
        }

        /// <summary>
        /// Debugger proxy for CdbwAzure, exposing conStringConDb from the wrapped instance.
        /// </summary>
        [SpecialName]
        internal class AzureStorageView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal createDbWhere.CdbwAzure _obj;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(createDbWhere))]
            [DebuggerNonUserCode]
            public AzureStorageView(createDbWhere.CdbwAzure obj)
            {
                _obj = obj;
            }

            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            [DebuggerNonUserCode]
            public string conStringConDb
            {
                [DebuggerNonUserCode]
                get
                {
                    return _obj._conStringConDb;
                }
            }
        }

        /// <summary>
        /// Debugger proxy for _CdbwNonLocal; there are no fields to show, so it only keeps the
        /// wrapped object.
        /// </summary>
        [SpecialName]
        internal class NonLocalStorageView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal _CdbwNonLocal _obj;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(createDbWhere))]
            [DebuggerNonUserCode]
            public NonLocalStorageView(_CdbwNonLocal obj)
            {
                _obj = obj;
            }
        }

        /// <summary>
        /// Formats with the F# "%+A" printf pattern, which renders the case together with its field
        /// value.
        /// </summary>
        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<createDbWhere, string>, Unit, string, string, createDbWhere>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Orders first by case tag and then by the case's string. Tags come from the ternary:
        /// _CdbwNonLocal gives 2, CdbwAzure gives 1, anything else gives 0. For example, Local
        /// versus Azure returns 0 - 1 = -1. A null argument sorts before any instance, so this
        /// returns 1.
        /// </summary>
        public int CompareTo(createDbWhere obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    int num = 0;
                    createDbWhere createDbWhere = this;
                    // The _CdbwNonLocal test comes first, so the result is 2 for that case, 1 for
                    // CdbwAzure and 0 for CdbwLocal.
                    int num2 = ((!(createDbWhere is _CdbwNonLocal)) ? ((!(createDbWhere is CdbwAzure)) ? 0 : 1) : 2);
                    num = num2;
                    int num3 = 0;
                    createDbWhere createDbWhere2 = obj;
                    num2 = ((!(createDbWhere2 is _CdbwNonLocal)) ? ((!(createDbWhere2 is CdbwAzure)) ? 0 : 1) : 2);
                    num3 = num2;
                    // The tags match, so obj is the same subclass as this, and the casts to
                    // CdbwAzure or CdbwLocal below cannot fail.
                    if (num == num3)
                    {
                        createDbWhere createDbWhere3 = this;
                        if (!(createDbWhere3 is CdbwLocal))
                        {
                            if (createDbWhere3 is CdbwAzure)
                            {
                                IComparer genericComparer = LanguagePrimitives.GenericComparer;
                                // Ordinal comparison, so the order is by UTF-16 code units and
                                // does not depend on culture or case folding; a null string sorts
                                // before any non-null one.
                                return string.CompareOrdinal(((CdbwAzure)this)._conStringConDb, ((CdbwAzure)obj)._conStringConDb);
                            }
                        }
                        else
                        {
                            IComparer genericComparer = LanguagePrimitives.GenericComparer;
                            return string.CompareOrdinal(((CdbwLocal)this)._dbDir, ((CdbwLocal)obj)._dbDir);
                        }
                        // Reached only when both sides are _CdbwNonLocal, which has no data to
                        // compare.
                        return 0;
                    }
                    // The tags are 0 to 2, so this difference is always between -2 and 2 and
                    // cannot overflow.
                    return num - num3;
                }
                return 1;
            }
            if (obj != null)
            {
                return -1;
            }
            return 0;
        }

        public int CompareTo(object obj)
        {
            // The cast throws InvalidCastException when obj is not a createDbWhere. A null
            // reference passes the cast and yields 1.
            return CompareTo((createDbWhere)obj);
        }

        /// <summary>
        /// Same ordering as CompareTo(createDbWhere). The supplied comparer is never consulted,
        /// because every field is a string compared ordinally.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            createDbWhere createDbWhere = (createDbWhere)obj;
            if (this != null)
            {
                if ((createDbWhere)obj != null)
                {
                    int num = 0;
                    createDbWhere createDbWhere2 = this;
                    int num2 = ((!(createDbWhere2 is _CdbwNonLocal)) ? ((!(createDbWhere2 is CdbwAzure)) ? 0 : 1) : 2);
                    num = num2;
                    int num3 = 0;
                    createDbWhere createDbWhere3 = createDbWhere;
                    num2 = ((!(createDbWhere3 is _CdbwNonLocal)) ? ((!(createDbWhere3 is CdbwAzure)) ? 0 : 1) : 2);
                    num3 = num2;
                    if (num == num3)
                    {
                        createDbWhere createDbWhere4 = this;
                        if (!(createDbWhere4 is CdbwLocal))
                        {
                            if (createDbWhere4 is CdbwAzure)
                            {
                                return string.CompareOrdinal(((CdbwAzure)this)._conStringConDb, ((CdbwAzure)createDbWhere)._conStringConDb);
                            }
                        }
                        else
                        {
                            return string.CompareOrdinal(((CdbwLocal)this)._dbDir, ((CdbwLocal)createDbWhere)._dbDir);
                        }
                        return 0;
                    }
                    return num - num3;
                }
                return 1;
            }
            if ((createDbWhere)obj != null)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// The comparer argument is ignored. For CdbwLocal the tag term (0 &lt;&lt; 6) + (0
        /// &gt;&gt; 2) is 0, so the hash is the fixed seed plus the dbDir hash. For CdbwAzure the
        /// term is (1 &lt;&lt; 6) + (1 &gt;&gt; 2) = 64, which is added to the seed and the
        /// connection string hash. A null string contributes 0.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                int num = 0;
                createDbWhere createDbWhere = this;
                if (!(createDbWhere is CdbwLocal))
                {
                    if (createDbWhere is CdbwAzure)
                    {
                        num = 1;
                        int num2 = -1640531527;
                        string conString = ((CdbwAzure)this)._conStringConDb;
                        // The extra 64 from the tag lets an Azure case and a Local case holding
                        // the same string hash differently.
                        return num2 + ((conString != null) ? conString.GetHashCode() : 0) + ((num << 6) + (num >> 2));
                    }
                }
                else
                {
                    num = 0;
                    int num2 = -1640531527;
                    string dbDir = ((CdbwLocal)this)._dbDir;
                    return num2 + ((dbDir != null) ? dbDir.GetHashCode() : 0) + ((num << 6) + (num >> 2));
                }
                // Reached only for _CdbwNonLocal, so this returns its tag, 2, the same for every
                // instance, which matches Equals treating them all as equal.
                return (!(createDbWhere is _CdbwNonLocal)) ? ((!(createDbWhere is CdbwAzure)) ? 0 : 1) : 2;
            }
            return 0;
        }

        /// <summary>
        /// Sealed so every subclass hashes through the same case-aware logic, which must agree with
        /// the sealed Equals(object).
        /// </summary>
        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// The equality comparer is not used. The result is false for anything that is not a
        /// createDbWhere or that has a different case tag, and otherwise depends on ordinal string
        /// equality of the case field.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                if (obj is createDbWhere createDbWhere)
                {
                    int num = 0;
                    createDbWhere createDbWhere2 = this;
                    int num2 = ((!(createDbWhere2 is _CdbwNonLocal)) ? ((!(createDbWhere2 is CdbwAzure)) ? 0 : 1) : 2);
                    num = num2;
                    int num3 = 0;
                    createDbWhere createDbWhere3 = createDbWhere;
                    num2 = ((!(createDbWhere3 is _CdbwNonLocal)) ? ((!(createDbWhere3 is CdbwAzure)) ? 0 : 1) : 2);
                    num3 = num2;
                    if (num == num3)
                    {
                        createDbWhere createDbWhere4 = this;
                        if (!(createDbWhere4 is CdbwLocal))
                        {
                            if (createDbWhere4 is CdbwAzure)
                            {
                                // string.Equals is ordinal, and two null strings count as equal
                                // here.
                                return string.Equals(((CdbwAzure)this)._conStringConDb, ((CdbwAzure)createDbWhere)._conStringConDb);
                            }
                        }
                        else
                        {
                            return string.Equals(((CdbwLocal)this)._dbDir, ((CdbwLocal)createDbWhere)._dbDir);
                        }
                        // Both sides are _CdbwNonLocal, which has no fields, so they are equal.
                        return true;
                    }
                    return false;
                }
                return false;
            }
            return obj == null;
        }

        /// <summary>
        /// Typed equality, consistent with CompareTo: it returns true exactly when CompareTo would
        /// return 0 for the same non-null pair.
        /// </summary>
        public bool Equals(createDbWhere obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    int num = 0;
                    createDbWhere createDbWhere = this;
                    int num2 = ((!(createDbWhere is _CdbwNonLocal)) ? ((!(createDbWhere is CdbwAzure)) ? 0 : 1) : 2);
                    num = num2;
                    int num3 = 0;
                    createDbWhere createDbWhere2 = obj;
                    num2 = ((!(createDbWhere2 is _CdbwNonLocal)) ? ((!(createDbWhere2 is CdbwAzure)) ? 0 : 1) : 2);
                    num3 = num2;
                    if (num == num3)
                    {
                        createDbWhere createDbWhere3 = this;
                        if (!(createDbWhere3 is CdbwLocal))
                        {
                            if (createDbWhere3 is CdbwAzure)
                            {
                                return string.Equals(((CdbwAzure)this)._conStringConDb, ((CdbwAzure)obj)._conStringConDb);
                            }
                        }
                        else
                        {
                            return string.Equals(((CdbwLocal)this)._dbDir, ((CdbwLocal)obj)._dbDir);
                        }
                        return true;
                    }
                    return false;
                }
                return false;
            }
            return (object)obj == null;
        }

        /// <summary>
        /// Routes any createDbWhere to the typed overload. Null and objects of other types return
        /// false.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            if (obj is createDbWhere obj2)
            {
                return Equals(obj2);
            }
            return false;
        }
    }

    [Serializable]
    internal sealed partial class DbCreationContinuation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Log window captured with the result so the continuation can show the create-database
        /// outcome in relation to it.
        /// </summary>
        public Window wndLog;

        /// <summary>
        /// Outcome of the creation attempt that the continuation reports.
        /// </summary>
        public createDbResult res;

        [DebuggerNonUserCode]
        internal DbCreationContinuation(Window wndLog, createDbResult res)
        {
            this.wndLog = wndLog;
            this.res = res;
        }
    }

    /// <summary>
    /// Runs computation and, when it completes, passes its unit result to binder inside the same
    /// async activation context, so cancellation and exception handling carry over to the
    /// continuation.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindInvoker : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal AsyncBindInvoker(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// AsyncPrimitives.Bind starts computation with ctxt and then continues into binder; this
        /// method runs only when the enclosing async is executed.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Function from unit to an async that first awaits Tabbles_decl.disp() and then runs
    /// DbCreationContinuation with the same window and result.
    /// </summary>
    [Serializable]
    internal sealed class ShowCreateDbResultDialogs : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Window wndLog;

        public createDbResult res;

        [DebuggerNonUserCode]
        internal ShowCreateDbResultDialogs(Window wndLog, createDbResult res)
        {
            this.wndLog = wndLog;
            this.res = res;
        }

        /// <summary>
        /// Nothing runs when this method is called except building the workflow; disp() only
        /// creates the async value, and both steps execute in order once the returned async is
        /// started.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> computation = Tabbles_decl.disp();
            // The continuation gets its own copies of the window and result references, because it
            // runs later and does not read this closure's fields.
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new DbCreationContinuation(wndLog, res);
            return AsyncPrimitives.MakeAsync(new AsyncBindInvoker(computation, binder));
        }
    }

    /// <summary>
    /// Async body that completes at once with the captured result, without doing any work or
    /// switching threads.
    /// </summary>
    [Serializable]
    internal sealed class CreateDbResultSuccessA : FSharpFunc<AsyncActivation<createDbResult>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public createDbResult value;

        [DebuggerNonUserCode]
        internal CreateDbResultSuccessA(createDbResult value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<createDbResult> ctxt)
        {
            return AsyncActivation<createDbResult>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Same immediate-completion shape as CreateDbResultSuccessA, used by ExecuteCommandAsync to
    /// report its result.
    /// </summary>
    [Serializable]
    internal sealed class CreateDbResultSuccessB : FSharpFunc<AsyncActivation<createDbResult>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public createDbResult value;

        [DebuggerNonUserCode]
        internal CreateDbResultSuccessB(createDbResult value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<createDbResult> ctxt)
        {
            return AsyncActivation<createDbResult>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Function that runs the captured command and yields CdeOk as an async result.
    /// </summary>
    [Serializable]
    internal sealed class ExecuteCommandAsync : FSharpFunc<Unit, FSharpAsync<createDbResult>>
    {
        public SqlCommand cmd;

        [DebuggerNonUserCode]
        internal ExecuteCommandAsync(SqlCommand cmd)
        {
            this.cmd = cmd;
        }

        /// <summary>
        /// ExecuteNonQuery runs synchronously on whatever thread invokes this function, before any
        /// async value is built. A SQL error therefore escapes this call as an exception instead of
        /// a createDbResult, and the number of affected rows has no effect on the outcome.
        /// </summary>
        public override FSharpAsync<createDbResult> Invoke(Unit unitVar)
        {
            int value = cmd.ExecuteNonQuery();
            // Success is reported as CdeOk whatever row count the command returned.
            createDbResult value2 = createDbResult.CdeOk;
            return AsyncPrimitives.MakeAsync(new CreateDbResultSuccessB(value2));
        }
    }

    /// <summary>
    /// Completes immediately with a stored result for the case where the database already exists.
    /// </summary>
    [Serializable]
    internal sealed class DatabaseAlreadyExistsAsync : FSharpFunc<AsyncActivation<createDbResult>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public createDbResult value;

        [DebuggerNonUserCode]
        internal DatabaseAlreadyExistsAsync(createDbResult value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<createDbResult> ctxt)
        {
            return AsyncActivation<createDbResult>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Completes immediately with a stored result for the case where the data file already exists.
    /// </summary>
    [Serializable]
    internal sealed class MdfAlreadyExistsAsync : FSharpFunc<AsyncActivation<createDbResult>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public createDbResult value;

        [DebuggerNonUserCode]
        internal MdfAlreadyExistsAsync(createDbResult value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<createDbResult> ctxt)
        {
            return AsyncActivation<createDbResult>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Exception filter for the database-creation workflow. It captures the chosen database name so
    /// the error result can be built for that name.
    /// </summary>
    [Serializable]
    internal sealed class DbNameExceptionHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<createDbResult>>>
    {
        public string dbnameChosen;

        [DebuggerNonUserCode]
        internal DbNameExceptionHandler(string dbnameChosen)
        {
            this.dbnameChosen = dbnameChosen;
        }

        /// <summary>
        /// Every exception is wrapped in Some, so this handler never declines one. Any failure
        /// becomes the async returned by CreateDbExceptionToResultAsync for the chosen name and the
        /// exception, rather than propagating.
        /// </summary>
        public override FSharpOption<FSharpAsync<createDbResult>> Invoke(Exception x)
        {
            return FSharpOption<FSharpAsync<createDbResult>>.Some(CreateDbExceptionToResultAsync(dbnameChosen, x));
        }
    }
}

/*
 * Gives a two-case migration result (a ReturnValueExportDb on success, a SqlException on failure)
 * its equality, and builds the async steps that run after a database import.
 * ShowImportResultMessage shows a success box whose text depends on wasDbMigrationFromTabbles3. It
 * then sequences into a delayed step that refreshes the global cache of tabbles and their
 * relations, then runs the rebuild function it was given, and finally yields unit. Each step is a
 * function object whose Invoke builds or resumes an F# async through AsyncPrimitives, so the order
 * of work follows the chain of binds. Small helpers clear and read the shared
 * Misc.gCancelCurrentTask flag and wrap a bool as an already finished async.
 */
using System;
using System.Collections;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Windows;
using static Db.FromTabbles4;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;

public static partial class MiscAfterDb  {

public abstract partial class migrateCommandTabbles4Result : IEquatable<migrateCommandTabbles4Result>, IStructuralEquatable {
    /// <summary>
    /// Structural equality reached through IStructuralEquatable. Two values are equal only when
    /// they are the same case and comp finds their payloads equal. For example, two Mc4Err values
    /// are equal when comp finds their SqlException payloads equal, while a MigrationOk never
    /// equals an Mc4Err.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) {
    if (!(this == null)) {
        migrateCommandTabbles4Result other = obj as migrateCommandTabbles4Result;
        if (!(other == null)) {
            // The case check comes first: both sides must be Mc4Err or both not, otherwise the
            // else branch returns false without looking at the payloads.
            if ((this is migrateCommandTabbles4Result.Mc4Err) == (other is migrateCommandTabbles4Result.Mc4Err))
                {
                    // With the cases matched, a side that is not MigrationOk is cast to Mc4Err and
                    // both payloads go to comp.
                    if (!(this is migrateCommandTabbles4Result.MigrationOk)) {
                        migrateCommandTabbles4Result.Mc4Err thisErr = (migrateCommandTabbles4Result.Mc4Err)(object)this;
                        return LanguagePrimitives.HashCompare
                            .GenericEqualityWithComparerIntrinsic<SqlException
                                >(comp, thisErr.item,
                            ((migrateCommandTabbles4Result.Mc4Err)(object)other).item);
                    }
                    else {
                        migrateCommandTabbles4Result.MigrationOk thisOk = (migrateCommandTabbles4Result.MigrationOk)(object)this;
                        return LanguagePrimitives.HashCompare
                            .GenericEqualityWithComparerIntrinsic<ReturnValueExportDb
                                >(comp, thisOk.item,
                            ((migrateCommandTabbles4Result.MigrationOk)(object)other).item);
                    }
                }
                else {
                return false;
            }
        }
        else {
            // Reached when obj was null or not a migrateCommandTabbles4Result, since the as-cast
            // then gives null.
            return false;
        }
    }
    else {
        // Reached only when this compares equal to null; equality then holds just for a null obj.
        return obj is null;
    }
}

/// <summary>
/// Typed equality with the same case-then-payload order, but the payloads are compared with the
/// library's generic equality instead of a supplied comparer. Equals(object) forwards here.
/// </summary>
public bool Equals(migrateCommandTabbles4Result obj) {
    if (!(this == null)) {
        if (!(obj == null)) {
            if ((this is migrateCommandTabbles4Result.Mc4Err) == (obj is migrateCommandTabbles4Result.Mc4Err))
                {
                    if (!(this is migrateCommandTabbles4Result.MigrationOk)) {
                        migrateCommandTabbles4Result.Mc4Err thisErr = (migrateCommandTabbles4Result.Mc4Err)(object)this;
                        return LanguagePrimitives.HashCompare
                            .GenericEqualityERIntrinsic<SqlException>(thisErr.item,
                            ((migrateCommandTabbles4Result.Mc4Err)(object)obj).item);
                    }
                    else {
                        migrateCommandTabbles4Result.MigrationOk thisOk = (migrateCommandTabbles4Result.MigrationOk)(object)this;
                        return LanguagePrimitives.HashCompare
                            .GenericEqualityERIntrinsic<ReturnValueExportDb>(thisOk.item,
                            ((migrateCommandTabbles4Result.MigrationOk)(object)obj).item);
                    }
                }
                else {
                return false;
            }
        }
        else {
            return false;
        }
    }
    else {
        return obj is null;
    }
}

/// <summary>
/// Any obj that is not a migrateCommandTabbles4Result, including null, is unequal; otherwise the
/// typed overload decides. Being sealed, this override is kept by both cases.
/// </summary>
public sealed override bool Equals(object obj) {
    migrateCommandTabbles4Result other = obj as migrateCommandTabbles4Result;
    if (other is null) {
        return false;
    }
    else {
        return Equals(other);
    }
}

/// <summary>
/// Success case: holds a ReturnValueExportDb, exposed read-only through Item. Its internal
/// constructor keeps creation inside this assembly.
/// </summary>
[Serializable]
[SpecialName]
[DebuggerTypeProxy(typeof(MigrationOkDebugView))]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public class MigrationOk : migrateCommandTabbles4Result {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly ReturnValueExportDb item;
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(migrateCommandTabbles4Result))]
    [DebuggerNonUserCode]
    internal MigrationOk(ReturnValueExportDb item) {
        this.item = item;
    }
    [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
    [DebuggerNonUserCode]
    public ReturnValueExportDb Item {
        [DebuggerNonUserCode]
        get {
            return item;
        }
    }
}

/// <summary>
/// Failure case: carries a SqlException, read through Item. Like MigrationOk, it is built only
/// through its internal constructor.
/// </summary>
[Serializable]
[SpecialName]
[DebuggerTypeProxy(typeof(MigrationErrorDebugView))]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public class Mc4Err : migrateCommandTabbles4Result {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly SqlException item;
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(migrateCommandTabbles4Result))]
    [DebuggerNonUserCode]
    internal Mc4Err(SqlException item) {
        this.item = item;
    }
    [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
    [DebuggerNonUserCode]
    public SqlException Item {
        [DebuggerNonUserCode]
        get {
            return item;
        }
    }
}

/// <summary>
/// Debugger proxy named by MigrationOk's DebuggerTypeProxy, so the debugger shows Item from the
/// wrapped case instead of the hidden item field.
/// </summary>
[SpecialName]
internal class MigrationOkDebugView {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal MigrationOk _obj;
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(migrateCommandTabbles4Result))]
    [DebuggerNonUserCode]
    public MigrationOkDebugView(MigrationOk obj) {
        this._obj = obj;
    }
    [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
    [DebuggerNonUserCode]
    public ReturnValueExportDb Item {
        [DebuggerNonUserCode]
        get {
            return _obj.item;
        }
    }
}

/// <summary>
/// Debugger proxy for Mc4Err, working the same way as MigrationOkDebugView but exposing the
/// SqlException.
/// </summary>
[SpecialName]
internal class MigrationErrorDebugView {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Mc4Err _obj;
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(migrateCommandTabbles4Result))]
    [DebuggerNonUserCode]
    public MigrationErrorDebugView(Mc4Err obj) {
        this._obj = obj;
    }
    [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
    [DebuggerNonUserCode]
    public SqlException Item {
        [DebuggerNonUserCode]
        get {
            return _obj.item;
        }
    }
}
}

/// <summary>
/// Stateless continuation that completes its activation with unit at once; null is how unit is
/// passed. One shared Instance is reused because nothing is stored.
/// </summary>
[Serializable]
internal sealed class ReturnUnitContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    [DebuggerNonUserCode]
    internal ReturnUnitContinuation() {
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
    return AsyncActivation<Unit>.Success(ctxt, null);
}
    internal static readonly ReturnUnitContinuation Instance = new ReturnUnitContinuation();
}

/// <summary>
/// Binder that ignores its argument and returns an async finishing with unit. It ends the rebuild
/// step, so the whole chain yields unit.
/// </summary>
[Serializable]
internal sealed class UnitAsyncFactory10 : FSharpFunc<Unit, FSharpAsync<Unit>> {
    [DebuggerNonUserCode]
    internal UnitAsyncFactory10() {
    }
    public override FSharpAsync<Unit> Invoke(Unit _arg2) {
    return AsyncPrimitives.MakeAsync<Unit>(ReturnUnitContinuation.Instance);
}
    internal static readonly UnitAsyncFactory10 Instance = new UnitAsyncFactory10();
}

/// <summary>
/// When started, runs computation inside the given activation and passes its unit result to binder.
/// Cancellation and errors travel through that same activation.
/// </summary>
[Serializable]
internal sealed class BindAsyncContinuation2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    [DebuggerNonUserCode]
    internal BindAsyncContinuation2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
        this.computation = computation;
        this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
    return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
}
}

/// <summary>
/// Binder run after the cache refresh. Only when Invoke is called does it call the stored rebuild
/// function, so rebuilding starts after the refresh has finished.
/// </summary>
[Serializable]
internal sealed class RebuildThenContinue : FSharpFunc<Unit, FSharpAsync<Unit>> {
    public FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
    [DebuggerNonUserCode]
    internal RebuildThenContinue(FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore) {
        this.rebuildAllFilePanelsAndSideTrees_updateCacheBefore = rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
    }
    public override FSharpAsync<Unit> Invoke(Unit _arg1) {
    // null passes unit. The function returns the rebuild async, which the returned async runs
    // before UnitAsyncFactory10.
    FSharpAsync<Unit> computation = rebuildAllFilePanelsAndSideTrees_updateCacheBefore.Invoke(null);
    FSharpFunc<Unit, FSharpAsync<Unit>> binder = UnitAsyncFactory10.Instance;
    return AsyncPrimitives.MakeAsync<Unit>(new BindAsyncContinuation2(computation, binder));
}
}

/// <summary>
/// Same bind shape as BindAsyncContinuation2, here joining the cache refresh to the
/// RebuildThenContinue binder.
/// </summary>
[Serializable]
internal sealed class BindComputationContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    [DebuggerNonUserCode]
    internal BindComputationContinuation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
        this.computation = computation;
        this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
    return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
}
}

/// <summary>
/// Body of the delayed step built in ShowImportResultMessage. It refreshes the global cache first,
/// then hands over to RebuildThenContinue with the same rebuild function.
/// </summary>
[Serializable]
internal sealed class AfterImportCacheRefresh : FSharpFunc<Unit, FSharpAsync<Unit>> {
    public FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
    [DebuggerNonUserCode]
    internal AfterImportCacheRefresh(FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore) {
        this.rebuildAllFilePanelsAndSideTrees_updateCacheBefore = rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
    }
    public override FSharpAsync<Unit> Invoke(Unit unitVar) {
    // The refresh async is created here, and the bind below makes the rebuild wait for it to
    // finish.
    FSharpAsync<Unit> computation = MiscAfterDb.aggiornaCacheGlobaleDiTuttiITabbleELeLoroRelazioni("after import database");
    FSharpFunc<Unit, FSharpAsync<Unit>> binder = new RebuildThenContinue(rebuildAllFilePanelsAndSideTrees_updateCacheBefore);
    return AsyncPrimitives.MakeAsync<Unit>(new BindComputationContinuation(computation, binder));
}
}

/// <summary>
/// Binder that ignores unit and returns the async it was built with. Since that async is a Delay,
/// nothing in it runs until the sequence reaches it.
/// </summary>
[Serializable]
internal sealed class ConstantAsyncFunction : FSharpFunc<Unit, FSharpAsync<Unit>> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation2;
    [DebuggerNonUserCode]
    internal ConstantAsyncFunction(FSharpAsync<Unit> computation2) {
        this.computation2 = computation2;
    }
    public override FSharpAsync<Unit> Invoke(Unit unitVar0) {
    return computation2;
}
}

/// <summary>
/// Runs computation1, then part2 with its unit result, in one activation; this is what puts the
/// message step before the cache refresh.
/// </summary>
[Serializable]
internal sealed class SequenceAsyncContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;
    [DebuggerNonUserCode]
    internal SequenceAsyncContinuation(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2) {
        this.computation1 = computation1;
        this.part2 = part2;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
    return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
}
}

/// <summary>
/// Entry step after an import. Invoke shows the success message at once, then returns an async that
/// runs the refresh-and-rebuild chain.
/// </summary>
[Serializable]
internal sealed class ShowImportResultMessage : FSharpFunc<Unit, FSharpAsync<Unit>> {
    public FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
    public bool wasDbMigrationFromTabbles3;
    [DebuggerNonUserCode]
    internal ShowImportResultMessage(FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore, bool wasDbMigrationFromTabbles3) {
        this.rebuildAllFilePanelsAndSideTrees_updateCacheBefore = rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
        this.wasDbMigrationFromTabbles3 = wasDbMigrationFromTabbles3;
    }
    public override FSharpAsync<Unit> Invoke(Unit unitVar) {
    FSharpAsync<Unit> messageStep;
    // Only the message text differs: true picks importTabbles3Completed2 and false picks
    // importXmlFinished. Both use the success title and a single OK button, and the box's return
    // value is discarded.
    if (wasDbMigrationFromTabbles3) {
        _ = TaggerLibCSharp.MessageBox.Show(Tabbles_decl.sd(Resource1.importTabbles3Completed2), Tabbles_decl.sd(Resource1.success), null, MessageBoxButton.OK, false);
        // Zero is an async that does nothing and yields unit, leaving the message as the only
        // effect of either branch.
        messageStep = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
    else {
        _ = TaggerLibCSharp.MessageBox.Show(Tabbles_decl.sd(Resource1.importXmlFinished), Tabbles_decl.sd(Resource1.success), null, MessageBoxButton.OK, false);
        messageStep = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
    FSharpAsync<Unit> computation1 = messageStep;
    // Delay wraps the refresh so that aggiornaCacheGlobaleDiTuttiITabbleELeLoroRelazioni is called
    // only when the sequence starts this part, not while the chain is being built.
    FSharpAsync<Unit> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new AfterImportCacheRefresh(rebuildAllFilePanelsAndSideTrees_updateCacheBefore));
    FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new ConstantAsyncFunction(computation2);
    return AsyncPrimitives.MakeAsync<Unit>(new SequenceAsyncContinuation(computation1, part2));
}
}

/// <summary>
/// Writes false to the shared Misc.gCancelCurrentTask, which IsCancelRequested reads back. It
/// returns null as unit.
/// </summary>
[Serializable]
internal sealed class ClearCancelFlag : FSharpFunc<Unit, Unit> {
    [DebuggerNonUserCode]
    internal ClearCancelFlag() {
    }
    public override Unit Invoke(Unit unitVar0) {
    Misc.gCancelCurrentTask = false;
    return null;
}
    internal static readonly ClearCancelFlag Instance = new ClearCancelFlag();
}

/// <summary>
/// Reads Misc.gCancelCurrentTask afresh at each call, so it sees whatever value any code last wrote
/// there.
/// </summary>
[Serializable]
internal sealed class IsCancelRequested : FSharpFunc<Unit, bool> {
    [DebuggerNonUserCode]
    internal IsCancelRequested() {
    }
    public override bool Invoke(Unit unitVar0) {
    return Misc.gCancelCurrentTask;
}
    internal static readonly IsCancelRequested Instance = new IsCancelRequested();
}

/// <summary>
/// Completes its activation at once with the bool captured at construction.
/// </summary>
[Serializable]
internal sealed class ReturnBoolContinuation : FSharpFunc<AsyncActivation<bool>, AsyncReturn> {
    public bool Value;
    [DebuggerNonUserCode]
    internal ReturnBoolContinuation(bool Value) {
        this.Value = Value;
    }
    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt) {
    return AsyncActivation<bool>.Success(ctxt, Value);
}
}

[Serializable]
internal sealed partial class BoolAsyncFunction : FSharpFunc<bool, FSharpAsync<bool>> {
    [DebuggerNonUserCode]
    internal BoolAsyncFunction() {
    }
    /// <summary>
    /// Hands the flag on as the result of an async that completes at once.
    /// </summary>
    public override FSharpAsync<bool> Invoke(bool value) {
    // A new ReturnBoolContinuation is made for each call because the value differs. That is why
    // there is no shared Instance, unlike the unit helpers.
    return AsyncPrimitives.MakeAsync<bool>(new ReturnBoolContinuation(value));
}
}
}

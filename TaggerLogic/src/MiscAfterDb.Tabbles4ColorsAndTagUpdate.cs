/*
 * Builds async workflows for colours and tags from small function objects, each taking a database
 * context, and reports progress along the way. For each colour, ColorMigrationStep checks for
 * cancellation and passes the colour to CreateColorOrSelectAsync through
 * sqlServerInterop.ccr_toDel. It then records the old colour id against the returned int in a
 * dictionary shared by every step built with it. Tags follow a similar path: TagUpdateDelayed
 * takes the context, runs Tabbles_decl.bg and then TagUpdateWorkflow, and ThrowIfUserExists turns
 * an optional string result into an exception when present. AdvanceProgress bumps a shared tag
 * counter and moves a progress bar between 0.1 and 0.2. The Bind classes join each pair of steps
 * so the second starts only once the first yields its value.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
public static partial class MiscAfterDb
{
  /// <summary>
  /// Runs a unit-returning computation and then calls binder, whose int-valued async becomes the
  /// result; SaveColorAsync uses it to put Tabbles_decl.bg ahead of the colour step.
  /// </summary>
  [Serializable]
  internal sealed class BindUnitToInt : FSharpFunc<AsyncActivation<int>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<int>> binder;
    [DebuggerNonUserCode]
    internal BindUnitToInt(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<int>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    /// <summary>
    /// AsyncPrimitives.Bind starts computation under ctxt and calls binder only after it succeeds,
    /// so an exception or cancellation in computation skips binder.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<int> ctxt)
    {
      return AsyncPrimitives.Bind<int, Unit>(ctxt, this.computation, this.binder);
    }
  }
  /// <summary>
  /// Async body for one colour, taking the user data at the moment the workflow runs rather than
  /// when it is built.
  /// </summary>
  [Serializable]
  internal sealed class SaveColorAsync : FSharpFunc<Unit, FSharpAsync<int>>
  {
    public Db4.color col;
    public Db.tabblesEntities dd;
    [DebuggerNonUserCode]
    internal SaveColorAsync(Db4.color col, Db.tabblesEntities dd)
    {
      this.col = col;
      this.dd = dd;
    }
    public override FSharpAsync<int> Invoke(Unit unitVar)
    {
      // Called inside Invoke, which runs only when the delayed async is started, so each run reads
      // the user data afresh.
      Tabbles_decl.userData uid = Misc.getUid();
      FSharpAsync<Unit> computation = Tabbles_decl.bg();
      // CreateColorOrSelectAsync gets the colour, the context and the user data; its int becomes
      // this workflow's result and later the value stored as the new colour id.
      FSharpFunc<Unit, FSharpAsync<int>> binder = new MiscAfterDb.CreateColorOrSelectAsync(col, dd, uid);
      return AsyncPrimitives.MakeAsync<int>(new MiscAfterDb.BindUnitToInt(computation, binder));
    }
  }
  /// <summary>
  /// Turns the colour step into a function of the tabblesEntities context, the shape ccr_toDel is
  /// given.
  /// </summary>
  [Serializable]
  internal sealed class SaveColorDelayed : FSharpFunc<Db.tabblesEntities, FSharpAsync<int>>
  {
    public Db4.color col;
    [DebuggerNonUserCode]
    internal SaveColorDelayed(Db4.color col)
    {
      this.col = col;
    }
    public override FSharpAsync<int> Invoke(Db.tabblesEntities dd)
    {
      // Delay keeps getUid and the bind from running until the returned async is started.
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<int>(new MiscAfterDb.SaveColorAsync(col, dd));
    }
  }
  /// <summary>
  /// Hands ccr_toDel a function of the context built from this colour; the int it yields is what
  /// RecordColorIndexMapping stores.
  /// </summary>
  [Serializable]
  internal sealed class DeleteColorAsync : FSharpFunc<Unit, FSharpAsync<int>>
  {
    public Db4.color col;
    [DebuggerNonUserCode]
    internal DeleteColorAsync(Db4.color col)
    {
      this.col = col;
    }
    public override FSharpAsync<int> Invoke(Unit unitVar)
    {
      return sqlServerInterop.ccr_toDel<int>(new MiscAfterDb.SaveColorDelayed(col));
    }
  }
  /// <summary>
  /// Continuation that stores the old colour id against the int returned by the colour step.
  /// </summary>
  [Serializable]
  internal sealed class RecordColorIndexMapping : FSharpFunc<int, FSharpAsync<Unit>>
  {
    public Dictionary<int, int> colIndexOfOldIndex;
    public Db4.color col;
    [DebuggerNonUserCode]
    internal RecordColorIndexMapping(Dictionary<int, int> colIndexOfOldIndex, Db4.color col)
    {
      this.colIndexOfOldIndex = colIndexOfOldIndex;
      this.col = col;
    }
    public override FSharpAsync<Unit> Invoke(int idColorNew)
    {
      // Dictionary.Add throws ArgumentException if col.id is already a key, so two colours with
      // the same id fail the run instead of overwriting the first entry; e.g. old id 7 returned as
      // 31 stores 7 → 31.
      this.colIndexOfOldIndex.Add(this.col.id, idColorNew);
      // Zero completes with unit once the entry is stored.
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }
  /// <summary>
  /// Same pattern as BindUnitToInt with the types reversed: an int computation feeds a
  /// unit-returning binder.
  /// </summary>
  [Serializable]
  internal sealed class BindIntToUnit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<int> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<int, FSharpAsync<Unit>> binder;
    [DebuggerNonUserCode]
    internal BindIntToUnit(FSharpAsync<int> computation, FSharpFunc<int, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, int>(ctxt, this.computation, this.binder);
    }
  }
  /// <summary>
  /// Per-colour body: the colour step runs first, so the dictionary entry exists only once its id
  /// is known.
  /// </summary>
  [Serializable]
  internal sealed class MapColorIdAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public Dictionary<int, int> colIndexOfOldIndex;
    public Db4.color col;
    [DebuggerNonUserCode]
    internal MapColorIdAsync(Dictionary<int, int> colIndexOfOldIndex, Db4.color col)
    {
      this.colIndexOfOldIndex = colIndexOfOldIndex;
      this.col = col;
    }
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // Delay defers the colour step until this bind starts it, so building the workflow touches
      // no database.
      FSharpAsync<int> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<int>(new MiscAfterDb.DeleteColorAsync(col));
      FSharpFunc<int, FSharpAsync<Unit>> binder = new MiscAfterDb.RecordColorIndexMapping(colIndexOfOldIndex, col);
      return AsyncPrimitives.MakeAsync<Unit>(new MiscAfterDb.BindIntToUnit(computation, binder));
    }
  }
  /// <summary>
  /// Unit-to-unit bind that ColorMigrationStep uses to put the cancellation check ahead of each
  /// colour's work.
  /// </summary>
  [Serializable]
  internal sealed class BindUnitToUnit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    [DebuggerNonUserCode]
    internal BindUnitToUnit(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
    }
  }
  /// <summary>
  /// Maps one colour to its async step; all steps built from one instance share the same
  /// dictionary, so their entries land in one table.
  /// </summary>
  [Serializable]
  internal sealed class ColorMigrationStep : FSharpFunc<Db4.color, FSharpAsync<Unit>>
  {
    public Dictionary<int, int> colIndexOfOldIndex;
    [DebuggerNonUserCode]
    internal ColorMigrationStep(Dictionary<int, int> colIndexOfOldIndex)
    {
      this.colIndexOfOldIndex = colIndexOfOldIndex;
    }
    public override FSharpAsync<Unit> Invoke(Db4.color col)
    {
      // stopIfCurrentTaskCanceled runs before each colour is saved and mapped.
      FSharpAsync<Unit> computation = MiscAfterDb.stopIfCurrentTaskCanceled(null);
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = new MiscAfterDb.MapColorIdAsync(colIndexOfOldIndex, col);
      return AsyncPrimitives.MakeAsync<Unit>(new MiscAfterDb.BindUnitToUnit(computation, binder));
    }
  }
  /// <summary>
  /// Async that completes at once with the stored optional string; ReturnSecondOption and
  /// ReturnThirdOption below have identical bodies.
  /// </summary>
  [Serializable]
  internal sealed class ReturnFirstOption : FSharpFunc<AsyncActivation<FSharpOption<string>>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpOption<string> value;
    [DebuggerNonUserCode]
    internal ReturnFirstOption(FSharpOption<string> value)
    {
      this.value = value;
    }
    public override AsyncReturn Invoke(AsyncActivation<FSharpOption<string>> ctxt)
    {
      // Success hands value straight to the continuation without any waiting.
      return AsyncActivation<FSharpOption<string>>.Success(ctxt, this.value);
    }
  }
  [Serializable]
  internal sealed class ReturnSecondOption : FSharpFunc<AsyncActivation<FSharpOption<string>>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpOption<string> value;
    [DebuggerNonUserCode]
    internal ReturnSecondOption(FSharpOption<string> value)
    {
      this.value = value;
    }
    public override AsyncReturn Invoke(AsyncActivation<FSharpOption<string>> ctxt)
    {
      return AsyncActivation<FSharpOption<string>>.Success(ctxt, this.value);
    }
  }
  [Serializable]
  internal sealed class ReturnThirdOption : FSharpFunc<AsyncActivation<FSharpOption<string>>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpOption<string> value;
    [DebuggerNonUserCode]
    internal ReturnThirdOption(FSharpOption<string> value)
    {
      this.value = value;
    }
    public override AsyncReturn Invoke(AsyncActivation<FSharpOption<string>> ctxt)
    {
      return AsyncActivation<FSharpOption<string>>.Success(ctxt, this.value);
    }
  }
  /// <summary>
  /// Holds what one tag step needs: user data, the tag with its taggables, idColorNew and the
  /// context; TagUpdateStep uses it as the continuation after Tabbles_decl.bg.
  /// </summary>
  [Serializable]
  internal sealed class TagUpdateWorkflow : FSharpFunc<Unit, FSharpAsync<FSharpOption<string>>>
  {
    public Tabbles_decl.userData uid;
    public Db.FromTabbles4.tagWithItsTaggables tag;
    public int idColorNew;
    public Db.tabblesEntities dd;
    [DebuggerNonUserCode]
    internal TagUpdateWorkflow(Tabbles_decl.userData uid, Db.FromTabbles4.tagWithItsTaggables tag, int idColorNew, Db.tabblesEntities dd)
    {
      this.uid = uid;
      this.tag = tag;
      this.idColorNew = idColorNew;
      this.dd = dd;
    }
  }
  /// <summary>
  /// Joins a unit computation to a continuation yielding an optional string.
  /// </summary>
  [Serializable]
  internal sealed class BindUnitToOptionString : FSharpFunc<AsyncActivation<FSharpOption<string>>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<FSharpOption<string>>> binder;
    [DebuggerNonUserCode]
    internal BindUnitToOptionString(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<FSharpOption<string>>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<FSharpOption<string>> ctxt)
    {
      return AsyncPrimitives.Bind<FSharpOption<string>, Unit>(ctxt, this.computation, this.binder);
    }
  }
  /// <summary>
  /// Built per tag inside a Delay, so Tabbles_decl.bg and the workflow run only when the async is
  /// started.
  /// </summary>
  [Serializable]
  internal sealed class TagUpdateStep : FSharpFunc<Unit, FSharpAsync<FSharpOption<string>>>
  {
    public Tabbles_decl.userData uid;
    public Db.FromTabbles4.tagWithItsTaggables tag;
    public int idColorNew;
    public Db.tabblesEntities dd;
    [DebuggerNonUserCode]
    internal TagUpdateStep(Tabbles_decl.userData uid, Db.FromTabbles4.tagWithItsTaggables tag, int idColorNew, Db.tabblesEntities dd)
    {
      this.uid = uid;
      this.tag = tag;
      this.idColorNew = idColorNew;
      this.dd = dd;
    }
    public override FSharpAsync<FSharpOption<string>> Invoke(Unit unitVar)
    {
      // bg runs first, and TagUpdateWorkflow runs only after it completes.
      FSharpAsync<Unit> computation = Tabbles_decl.bg();
      FSharpFunc<Unit, FSharpAsync<FSharpOption<string>>> binder = new MiscAfterDb.TagUpdateWorkflow(uid, tag, idColorNew, dd);
      return AsyncPrimitives.MakeAsync<FSharpOption<string>>(new MiscAfterDb.BindUnitToOptionString(computation, binder));
    }
  }
  /// <summary>
  /// Turns the tag step into a function of the context, as SaveColorDelayed does for colours.
  /// </summary>
  [Serializable]
  internal sealed class TagUpdateDelayed : FSharpFunc<Db.tabblesEntities, FSharpAsync<FSharpOption<string>>>
  {
    public Tabbles_decl.userData uid;
    public Db.FromTabbles4.tagWithItsTaggables tag;
    public int idColorNew;
    [DebuggerNonUserCode]
    internal TagUpdateDelayed(Tabbles_decl.userData uid, Db.FromTabbles4.tagWithItsTaggables tag, int idColorNew)
    {
      this.uid = uid;
      this.tag = tag;
      this.idColorNew = idColorNew;
    }
    public override FSharpAsync<FSharpOption<string>> Invoke(Db.tabblesEntities dd)
    {
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpOption<string>>(new MiscAfterDb.TagUpdateStep(uid, tag, idColorNew, dd));
    }
  }
  /// <summary>
  /// Turns the optional string from a tag step into success or failure of the workflow.
  /// </summary>
  [Serializable]
  internal sealed class ThrowIfUserExists : FSharpFunc<FSharpOption<string>, FSharpAsync<Unit>>
  {
    /// <summary>
    /// One shared instance suffices because the class has no fields.
    /// </summary>
    internal static readonly MiscAfterDb.ThrowIfUserExists Instance = new MiscAfterDb.ThrowIfUserExists();
    [DebuggerNonUserCode]
    internal ThrowIfUserExists()
    {
    }
    public override FSharpAsync<Unit> Invoke(FSharpOption<string> res)
    {
      // An F# None option is null at runtime, so null means no string came back and the workflow
      // continues with unit.
      if (res == null)
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      // A present value goes into UserExistsInOtherOrg and is thrown, failing the surrounding
      // async instead of returning.
      string uid = res.Value;
      throw new MiscAfterDb.UserExistsInOtherOrg(uid);
    }
  }
  /// <summary>
  /// Runs an optional-string computation and hands its result to a binder such as
  /// ThrowIfUserExists.
  /// </summary>
  [Serializable]
  internal sealed class BindOptionToUnitStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<FSharpOption<string>> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<FSharpOption<string>, FSharpAsync<Unit>> binder;
    [DebuggerNonUserCode]
    internal BindOptionToUnitStep(FSharpAsync<FSharpOption<string>> computation, FSharpFunc<FSharpOption<string>, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, FSharpOption<string>>(ctxt, this.computation, this.binder);
    }
  }
  /// <summary>
  /// Sets the progress bar from the shared tag counter, spreading tags over the band from 0.1 to
  /// 0.2.
  /// </summary>
  [Serializable]
  internal sealed class ProgressBarUpdate : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public ProgressBar progressBar;
    public FSharpRef<int> iTag;
    public double countTagsF;
    [DebuggerNonUserCode]
    internal ProgressBarUpdate(ProgressBar progressBar, FSharpRef<int> iTag, double countTagsF)
    {
      this.progressBar = progressBar;
      this.iTag = iTag;
      this.countTagsF = countTagsF;
    }
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // Skipping when countTagsF is 0 avoids dividing by zero, which would give an infinite step
      // and an infinite or NaN bar value.
      if (this.countTagsF > 0.0)
      {
        RangeBase progressBar1 = (RangeBase) this.progressBar;
        // Step per tag is 0.1 / countTagsF; e.g. 50 tags give 0.002, so after 25 tags the bar is
        // 0.1 + 0.002 × 25 = 0.15 and after all 50 it is 0.2.
        double num1 = (0.2 - 0.1) / this.countTagsF;
        // Read at run time, so it sees the increment AdvanceProgress made just before.
        int contents = this.iTag.contents;
        double num2 = (double) contents;
        double num3 = 0.1 + num1 * num2;
        double num4 = num3;
        // Value is set through RangeBase, the base class that declares it.
        progressBar1.Value = num4;
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }
  /// <summary>
  /// Unit-to-unit bind joining Tabbles_decl.disp to the progress update.
  /// </summary>
  [Serializable]
  internal sealed class BindUnitStep4 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    [DebuggerNonUserCode]
    internal BindUnitStep4(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
    }
  }
  /// <summary>
  /// Advances progress by one tag; iTag is an FSharpRef passed on to ProgressBarUpdate, so both
  /// read and write the same count.
  /// </summary>
  [Serializable]
  internal sealed class AdvanceProgress : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public ProgressBar progressBar;
    public FSharpRef<int> iTag;
    public double countTagsF;
    [DebuggerNonUserCode]
    internal AdvanceProgress(ProgressBar progressBar, FSharpRef<int> iTag, double countTagsF)
    {
      this.progressBar = progressBar;
      this.iTag = iTag;
      this.countTagsF = countTagsF;
    }
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // Incrementing before the update makes the first call show one tag done, not zero.
      this.iTag.contents = this.iTag.contents + 1;
      // disp must complete before ProgressBarUpdate runs, so the bar is set only after it.
      FSharpAsync<Unit> computation = Tabbles_decl.disp();
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = new MiscAfterDb.ProgressBarUpdate(this.progressBar, this.iTag, this.countTagsF);
      return AsyncPrimitives.MakeAsync<Unit>(new MiscAfterDb.BindUnitStep4(computation, binder));
    }
  }
  /// <summary>
  /// Ignores its unit argument and returns the same stored computation on every call.
  /// </summary>
  [Serializable]
  internal sealed class ReturnComputation9 : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation2;
    [DebuggerNonUserCode]
    internal ReturnComputation9(FSharpAsync<Unit> computation2)
    {
      this.computation2 = computation2;
    }
    public override FSharpAsync<Unit> Invoke(Unit unitVar0)
    {
      return this.computation2;
    }
  }
}

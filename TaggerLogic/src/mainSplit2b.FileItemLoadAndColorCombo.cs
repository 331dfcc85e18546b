/*
 * Builds two chains of F# async steps out of FSharpFunc closures: one loads a single file item for
 * a file panel, the other fills the colour combo box with the user's palette. For a file item,
 * FileItemWorkflow first awaits Tabbles_decl.bg(), then FileItemLoader runs an existence check on
 * TabbleCt and hands the resulting bool to FileItemBuilder. For the combo, ColorComboLoader reads
 * the user id once and runs the palette query through sqlServerInterop.ccr_toDel,
 * CategoryListQuery, CategoryListWorkflow and CategoryQueryBinder, with a bg() step before the
 * query. ColorComboUpdater then awaits Tabbles_decl.disp() before ColorComboFiller writes to the
 * combo. Each Bind class only pairs a first computation with the function that receives its
 * result, so the steps run strictly in the order they are nested.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;
using TaggerLibCSharp;

public static partial class mainSplit2b
{
    internal sealed partial class FileItemLoader<a, b> : FSharpFunc<Unit, FSharpAsync<i_file_item>>
      where a : Dictionary<Tabbles_decl.ctInDbFormat, Tabbles_decl.ctInfo>
    {
        /// <summary>
        /// Nothing runs when this method is called: the check and the builder are only wrapped into
        /// a new async, so a fresh check happens each time the returned async is started.
        /// </summary>
        public override FSharpAsync<i_file_item> Invoke(Unit unitVar)
        {
            // Delay defers CtExistenceCheck until the async runs, so the check on TabbleCt happens
            // after the bg() step of FileItemWorkflow that precedes this loader.
            FSharpAsync<bool> existenceCheck = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<bool>(new CtExistenceCheck(TabbleCt));
            // The builder receives every captured value unchanged, plus the bool produced by the
            // check; the builder, not this class, decides what item results.
            FSharpFunc<bool, FSharpAsync<i_file_item>> buildItem = new FileItemBuilder<a, b>(funThatThrowsIfYouLostAccessToThisFp, aTabblesOfCtLower, ctToHighlight, thereIsAFolderInAtb, hidden, pattern, TabbleCt, FilePanel, InsertPosition, DataProvider, uid, annotateCtWithName);
            // BindBoolAsync2 joins the check and the builder into one async whose result is the
            // builder's i_file_item.
            return AsyncPrimitives.MakeAsync<i_file_item>(new BindBoolAsync2(existenceCheck, buildItem));
        }
    }

    /// <summary>
    /// Runs a unit computation and then the file-item function under the same activation, so the
    /// item's success, error or cancellation reaches whoever awaits the outer async.
    /// </summary>
    internal sealed class BindFileItemStep : FSharpFunc<AsyncActivation<i_file_item>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<i_file_item>> binder;

        internal BindFileItemStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<i_file_item>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<i_file_item> ctxt)
        {
            // Bind starts computation and, once it yields unit, calls binder and continues with
            // that result; if computation fails, binder is never called.
            return AsyncPrimitives.Bind<i_file_item, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Entry point of the file-item chain; it holds every value the loader and builder need and
    /// passes them on when the async is started. TCtInfos must be a dictionary from category keys
    /// to category info, the same constraint FileItemLoader requires.
    /// </summary>
    internal sealed class FileItemWorkflow<TCtInfos, TData> : FSharpFunc<Unit, FSharpAsync<i_file_item>>
      where TCtInfos : Dictionary<Tabbles_decl.ctInDbFormat, Tabbles_decl.ctInfo>
    {
        /// <summary>
        /// Optional and passed through untouched; this class never calls it itself.
        /// </summary>
        public FSharpOption<FSharpFunc<Unit, FSharpAsync<Unit>>> funThatThrowsIfYouLostAccessToThisFp;
        public FSharpOption<TCtInfos> aTabblesOfCtLower;
        public FSharpOption<Misc.ctToHighlight> ctToHighlight;
        public bool thereIsAFolderInAtb;
        public bool hidden;
        public string pattern;
        public Tabbles_decl.ctInDbFormat ctToCheck;
        public wnd_file_panel filePanel;
        public Misc.whereToInsertFile insertPlacement;
        public TData dataProvider;
        public Tabbles_decl.userData uid;
        public FSharpFunc<Tabbles_decl.ctInDbFormat, Tuple<Tabbles_decl.ctInDbFormat, string>> annotateCtWithName;

        internal FileItemWorkflow(FSharpOption<FSharpFunc<Unit, FSharpAsync<Unit>>> funThatThrowsIfYouLostAccessToThisFp, FSharpOption<TCtInfos> aTabblesOfCtLower, FSharpOption<Misc.ctToHighlight> ctToHighlight, bool thereIsAFolderInAtb, bool hidden, string pattern, Tabbles_decl.ctInDbFormat ctToCheck, wnd_file_panel filePanel, Misc.whereToInsertFile insertPlacement, TData dataProvider, Tabbles_decl.userData uid, FSharpFunc<Tabbles_decl.ctInDbFormat, Tuple<Tabbles_decl.ctInDbFormat, string>> annotateCtWithName)
        {
            this.funThatThrowsIfYouLostAccessToThisFp = funThatThrowsIfYouLostAccessToThisFp;
            this.aTabblesOfCtLower = aTabblesOfCtLower;
            this.ctToHighlight = ctToHighlight;
            this.thereIsAFolderInAtb = thereIsAFolderInAtb;
            this.hidden = hidden;
            this.pattern = pattern;
            this.ctToCheck = ctToCheck;
            this.filePanel = filePanel;
            this.insertPlacement = insertPlacement;
            this.dataProvider = dataProvider;
            this.uid = uid;
            this.annotateCtWithName = annotateCtWithName;
        }

        /// <summary>
        /// The loader is created here but used only as the binder, so its existence check runs
        /// after the bg() step completes, not while this method runs. A new FileItemLoader is made
        /// on every start, reading the fields as they are at that moment.
        /// </summary>
        public override FSharpAsync<i_file_item> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> toBackground = Tabbles_decl.bg();
            FSharpFunc<Unit, FSharpAsync<i_file_item>> loadItem = new FileItemLoader<TCtInfos, TData>(funThatThrowsIfYouLostAccessToThisFp, aTabblesOfCtLower, ctToHighlight, thereIsAFolderInAtb, hidden, pattern, ctToCheck, filePanel, insertPlacement, dataProvider, uid, annotateCtWithName);
            return AsyncPrimitives.MakeAsync<i_file_item>(new BindFileItemStep(toBackground, loadItem));
        }
    }

    /// <summary>
    /// Completes its activation at once with the list given at construction, without running any
    /// other computation.
    /// </summary>
    internal sealed class CategoryListResult : FSharpFunc<AsyncActivation<FSharpList<Db.getColorsInPaletteOfUserSortedResult>>, AsyncReturn>
    {
        public FSharpList<Db.getColorsInPaletteOfUserSortedResult> value;

        internal CategoryListResult(FSharpList<Db.getColorsInPaletteOfUserSortedResult> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpList<Db.getColorsInPaletteOfUserSortedResult>> ctxt)
        {
            return AsyncActivation<FSharpList<Db.getColorsInPaletteOfUserSortedResult>>.Success(ctxt, value);
        }
    }

    internal sealed partial class CategoryQueryBinder : FSharpFunc<Unit, FSharpAsync<FSharpList<Db.getColorsInPaletteOfUserSortedResult>>>
    {
        /// <summary>
        /// CategoryQueryBinder keeps the user and the database context it queries with;
        /// CategoryListWorkflow creates it as the step after bg().
        /// </summary>
        public Tabbles_decl.userData uid;
        public Db.tabblesEntities dbContext;

        internal CategoryQueryBinder(Tabbles_decl.userData uid, Db.tabblesEntities dbContext)
        {
            this.uid = uid;
            this.dbContext = dbContext;
        }
    }

    /// <summary>
    /// Same shape as BindFileItemStep, but for the palette list: the unit step runs first, then the
    /// query.
    /// </summary>
    internal sealed class BindCategoryListStep : FSharpFunc<AsyncActivation<FSharpList<Db.getColorsInPaletteOfUserSortedResult>>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<FSharpList<Db.getColorsInPaletteOfUserSortedResult>>> binder;

        internal BindCategoryListStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<FSharpList<Db.getColorsInPaletteOfUserSortedResult>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpList<Db.getColorsInPaletteOfUserSortedResult>> ctxt)
        {
            return AsyncPrimitives.Bind<FSharpList<Db.getColorsInPaletteOfUserSortedResult>, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Runs the palette query for one user against the context that CategoryListQuery supplies.
    /// </summary>
    internal sealed class CategoryListWorkflow : FSharpFunc<Unit, FSharpAsync<FSharpList<Db.getColorsInPaletteOfUserSortedResult>>>
    {
        public Tabbles_decl.userData uid;
        public Db.tabblesEntities dbContext;

        internal CategoryListWorkflow(Tabbles_decl.userData uid, Db.tabblesEntities dbContext)
        {
            this.uid = uid;
            this.dbContext = dbContext;
        }

        /// <summary>
        /// The query binder is only invoked after bg() completes, so the database read cannot start
        /// before that step has finished; the same dbContext serves the whole read.
        /// </summary>
        public override FSharpAsync<FSharpList<Db.getColorsInPaletteOfUserSortedResult>> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> toBackground = Tabbles_decl.bg();
            FSharpFunc<Unit, FSharpAsync<FSharpList<Db.getColorsInPaletteOfUserSortedResult>>> query = new CategoryQueryBinder(uid, dbContext);
            return AsyncPrimitives.MakeAsync<FSharpList<Db.getColorsInPaletteOfUserSortedResult>>(new BindCategoryListStep(toBackground, query));
        }
    }

    /// <summary>
    /// Receives the database context from ccr_toDel and returns the palette workflow for the
    /// captured user.
    /// </summary>
    internal sealed class CategoryListQuery : FSharpFunc<Db.tabblesEntities, FSharpAsync<FSharpList<Db.getColorsInPaletteOfUserSortedResult>>>
    {
        public Tabbles_decl.userData uid;

        internal CategoryListQuery(Tabbles_decl.userData uid)
        {
            this.uid = uid;
        }

        public override FSharpAsync<FSharpList<Db.getColorsInPaletteOfUserSortedResult>> Invoke(Db.tabblesEntities dbContext)
        {
            // Delay means CategoryListWorkflow.Invoke, and so the bg() step, only happens when the
            // returned async is started, not when ccr_toDel calls this function.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpList<Db.getColorsInPaletteOfUserSortedResult>>(new CategoryListWorkflow(uid, dbContext));
        }
    }

    internal sealed class DeferredCategoryQuery : FSharpFunc<Unit, FSharpAsync<FSharpList<Db.getColorsInPaletteOfUserSortedResult>>>
    {
        public Tabbles_decl.userData uid;

        internal DeferredCategoryQuery(Tabbles_decl.userData uid)
        {
            this.uid = uid;
        }

        public override FSharpAsync<FSharpList<Db.getColorsInPaletteOfUserSortedResult>> Invoke(Unit unitVar)
        {
            // ccr_toDel decides the context's lifetime and when it is passed in; this class only
            // supplies the user-specific query.
            return sqlServerInterop.ccr_toDel<FSharpList<Db.getColorsInPaletteOfUserSortedResult>>(new CategoryListQuery(uid));
        }
    }

    internal sealed partial class ColorComboFiller : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// ColorComboFiller holds the combo and the palette rows it fills it with; it runs only
        /// after the disp() step in ColorComboUpdater.
        /// </summary>
        public ComboBox cmbColori;
        public FSharpList<Db.getColorsInPaletteOfUserSortedResult> categsWithData;

        internal ColorComboFiller(ComboBox cmbColori, FSharpList<Db.getColorsInPaletteOfUserSortedResult> categsWithData)
        {
            this.cmbColori = cmbColori;
            this.categsWithData = categsWithData;
        }
    }

    /// <summary>
    /// Unit-to-unit join that places the disp() step before the combo filler.
    /// </summary>
    internal sealed class BindUnitStep2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindUnitStep2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Receives the palette rows once the query finishes and schedules the combo update.
    /// </summary>
    internal sealed class ColorComboUpdater : FSharpFunc<FSharpList<Db.getColorsInPaletteOfUserSortedResult>, FSharpAsync<Unit>>
    {
        public ComboBox cmbColori;

        internal ColorComboUpdater(ComboBox cmbColori)
        {
            this.cmbColori = cmbColori;
        }

        public override FSharpAsync<Unit> Invoke(FSharpList<Db.getColorsInPaletteOfUserSortedResult> categsWithData)
        {
            // The combo is touched only after the disp() step has completed; a WPF ComboBox may
            // only be changed from the thread that owns it, so the filler must stay behind this
            // step.
            FSharpAsync<Unit> toDispatcher = Tabbles_decl.disp();
            FSharpFunc<Unit, FSharpAsync<Unit>> fillCombo = new ColorComboFiller(cmbColori, categsWithData);
            return AsyncPrimitives.MakeAsync<Unit>(new BindUnitStep2(toDispatcher, fillCombo));
        }
    }

    /// <summary>
    /// Joins the palette query to ColorComboUpdater: the list the query produces becomes the
    /// updater's argument, and an empty list is passed on like any other.
    /// </summary>
    internal sealed class BindCategoriesToCombo : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<FSharpList<Db.getColorsInPaletteOfUserSortedResult>> computation;
        public FSharpFunc<FSharpList<Db.getColorsInPaletteOfUserSortedResult>, FSharpAsync<Unit>> binder;

        internal BindCategoriesToCombo(FSharpAsync<FSharpList<Db.getColorsInPaletteOfUserSortedResult>> computation, FSharpFunc<FSharpList<Db.getColorsInPaletteOfUserSortedResult>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, FSharpList<Db.getColorsInPaletteOfUserSortedResult>>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Entry point of the colour-combo chain; starting its async queries the current user's palette
    /// and fills cmbColori.
    /// </summary>
    internal sealed class ColorComboLoader : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public ComboBox cmbColori;

        internal ColorComboLoader(ComboBox cmbColori)
        {
            this.cmbColori = cmbColori;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The user id is read once here and captured, so the query uses the id that is current
            // when this async starts, even if it changes before the query runs.
            var uid = Misc.getUid();
            // Delay keeps ccr_toDel from being called until the bind actually starts this
            // computation.
            FSharpAsync<FSharpList<Db.getColorsInPaletteOfUserSortedResult>> categories = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpList<Db.getColorsInPaletteOfUserSortedResult>>(new DeferredCategoryQuery(uid));
            FSharpFunc<FSharpList<Db.getColorsInPaletteOfUserSortedResult>, FSharpAsync<Unit>> updateCombo = new ColorComboUpdater(cmbColori);
            // The combo update depends on the query's list, so the update never runs if the query
            // fails.
            return AsyncPrimitives.MakeAsync<Unit>(new BindCategoriesToCombo(categories, updateCombo));
        }
    }
}

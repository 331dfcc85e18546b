/*
 * Builds the F# async workflows that import categories, create tags through the database context,
 * and advance a progress bar during an import. Each category goes through ProcessCategoryStep,
 * which asks mustAbort for a bool, throws UserAskedToAbortImportXml on true, and otherwise runs
 * ColorCreationRunner and hands its int result, with the colIndexOfOldIndex dictionary, to
 * ColorIndexMapper. Tag creation goes from ImportTabbleArgs to ImportTagWorkflow, which runs
 * Tabbles_decl.bg() and then the createTabble call in CreateTabbleImport. AdvanceProgressStep
 * increments a shared FSharpRef counter, runs Tabbles_decl.disp(), and then sets the progress bar
 * from that counter. The small Bind and Sequence classes only join a first computation to the
 * function that receives its result, so the database call and bar updates happen only when the
 * composed FSharpAsync is run.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

public static partial class dbImportExport
{
    /// <summary>
    /// Joins an int-producing computation to its continuation: when activated with ctxt, it runs
    /// computation and passes the resulting int to binder, so the result, any exception and
    /// cancellation all travel through the continuations held in ctxt.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CountBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<int> computation;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpAsync<Unit>> binder;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal CountBindStep(FSharpAsync<int> computation, FSharpFunc<int, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, int>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Deferred body for one category, built only after the abort check has passed.
    /// ColorCreationRunner is wrapped in Delay, so it is not invoked until the workflow reaches it,
    /// and its int result is handed to ColorIndexMapper.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CategoryImportStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// The same dictionary reference that ProcessCategoryStep and AbortCheckStep pass down
        /// unchanged, so ColorIndexMapper receives that instance and not a copy.
        /// </summary>
        public Dictionary<int, int> colIndexOfOldIndex;

        /// <summary>
        /// The category being imported. KeyValuePair is a struct, so each step holds its own copy
        /// of the pair.
        /// </summary>
        public KeyValuePair<int, dbImportExport.category_data> col;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal CategoryImportStep(Dictionary<int, int> colIndexOfOldIndex, KeyValuePair<int, dbImportExport.category_data> col)
        {
            this.colIndexOfOldIndex = colIndexOfOldIndex;
            this.col = col;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Delay makes ColorCreationRunner run at execution time and not at this point, where
            // the workflow is only being built.
            FSharpAsync<int> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<int>(new dbImportExport.ColorCreationRunner(col));
            FSharpFunc<int, FSharpAsync<Unit>> binder = new dbImportExport.ColorIndexMapper(colIndexOfOldIndex, col);
            return AsyncPrimitives.MakeAsync(new dbImportExport.CountBindStep(computation, binder));
        }
    }

    /// <summary>
    /// Continuation that ignores the unit it receives and yields computation2. AbortCheckStep
    /// places it after a Zero step so that the stored computation runs next.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ReturnComputationStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ReturnComputationStep(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Runs computation1 to completion and then runs whatever part2 returns. When computation1 is
    /// Zero, as AbortCheckStep builds it, this adds only one bind before part2's computation.
    /// </summary>
    [global::System.Serializable]
    internal sealed class SequenceUnitStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal SequenceUnitStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Receives the bool produced by mustAbort for one category and either stops the import or
    /// continues with that category's work.
    /// </summary>
    [global::System.Serializable]
    internal sealed class AbortCheckStep : FSharpFunc<bool, FSharpAsync<Unit>>
    {
        public Dictionary<int, int> colIndexOfOldIndex;

        public KeyValuePair<int, dbImportExport.category_data> col;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal AbortCheckStep(Dictionary<int, int> colIndexOfOldIndex, KeyValuePair<int, dbImportExport.category_data> col)
        {
            this.colIndexOfOldIndex = colIndexOfOldIndex;
            this.col = col;
        }

        public override FSharpAsync<Unit> Invoke(bool mustAbo)
        {
            // A true answer throws instead of returning, so the exception passes out through every
            // enclosing bind to whoever runs the workflow, and ColorCreationRunner is never
            // started for this category.
            if (mustAbo)
            {
                throw new dbImportExport.UserAskedToAbortImportXml();
            }

            // Zero followed by a delayed CategoryImportStep: the category's work is constructed
            // only after the check has passed.
            FSharpAsync<Unit> computation1 = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            FSharpAsync<Unit> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new dbImportExport.CategoryImportStep(colIndexOfOldIndex, col));
            FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new dbImportExport.ReturnComputationStep(computation2);
            return AsyncPrimitives.MakeAsync(new dbImportExport.SequenceUnitStep(computation1, part2));
        }
    }

    /// <summary>
    /// Same binding shape as CountBindStep, but for the bool that mustAbort produces, with
    /// AbortCheckStep as the continuation.
    /// </summary>
    [global::System.Serializable]
    internal sealed class BindMustAbortStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<bool> computation;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<bool, FSharpAsync<Unit>> binder;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal BindMustAbortStep(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, bool>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Function from one category entry to that entry's import workflow. A single instance can
    /// serve every entry because it holds only mustAbort and the shared dictionary.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ProcessCategoryStep : FSharpFunc<KeyValuePair<int, dbImportExport.category_data>, FSharpAsync<Unit>>
    {
        public FSharpFunc<Unit, FSharpAsync<bool>> mustAbort;

        public Dictionary<int, int> colIndexOfOldIndex;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ProcessCategoryStep(FSharpFunc<Unit, FSharpAsync<bool>> mustAbort, Dictionary<int, int> colIndexOfOldIndex)
        {
            this.mustAbort = mustAbort;
            this.colIndexOfOldIndex = colIndexOfOldIndex;
        }

        public override FSharpAsync<Unit> Invoke(KeyValuePair<int, dbImportExport.category_data> col)
        {
            // A fresh mustAbort computation is obtained for each category, so the abort flag is
            // checked once per category before its colour work. With three categories, mustAbort
            // is asked three times.
            FSharpAsync<bool> computation = mustAbort.Invoke(null);
            FSharpFunc<bool, FSharpAsync<Unit>> binder = new dbImportExport.AbortCheckStep(colIndexOfOldIndex, col);
            return AsyncPrimitives.MakeAsync(new dbImportExport.BindMustAbortStep(computation, binder));
        }
    }

    /// <summary>
    /// Predicate built on string.Equals(string, string), which compares ordinally and is
    /// case-sensitive and treats two nulls as equal. "Work" does not match "work", and null matches
    /// only a null targetTagName.
    /// </summary>
    [global::System.Serializable]
    internal sealed class TagNameMatcher : FSharpFunc<string, bool>
    {
        public string targetTagName;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal TagNameMatcher(string targetTagName)
        {
            this.targetTagName = targetTagName;
        }

        public override bool Invoke(string pa)
        {
            return string.Equals(pa, targetTagName);
        }
    }

    /// <summary>
    /// Performs the actual createTabble call for one tag, using the database context and the
    /// credentials held in uid.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CreateTabbleImport : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.userData uid;

        public string tagName;

        public FSharpOption<int> idColorNew;

        public string fshPath;

        public string fshName;

        public string fshMachineName;

        public string extExt;

        public FSharpOption<int> confidLevel;

        public Db.tabblesEntities dd;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal CreateTabbleImport(Tabbles_decl.userData uid, string tagName, FSharpOption<int> idColorNew, string fshPath, string fshName, string fshMachineName, string extExt, FSharpOption<int> confidLevel, Db.tabblesEntities dd)
        {
            this.uid = uid;
            this.tagName = tagName;
            this.idColorNew = idColorNew;
            this.fshPath = fshPath;
            this.fshName = fshName;
            this.fshMachineName = fshMachineName;
            this.extExt = extExt;
            this.confidLevel = confidLevel;
            this.dd = dd;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg8)
        {
            // Output slots that createTabble fills through ref. They start as null, so a value
            // present afterwards was set by the call.
            byte? outByte1 = null, outByte2 = null, outByte3 = null;
            int? errorCode = null;
            string errorText = null;
            int? authCode = null;
            // The user name is passed in the first and third positions with the password between
            // them, and fshName goes before fshPath. The option values become nullable ints, so
            // None reaches the call as null. The constant 1 is passed after idColorNew.
            dd.createTabble(uid.udUserName, uid.udPassword, uid.udUserName, tagName, fshName, fshPath, fshMachineName, extExt, Misc.nullableOfOption<int>(confidLevel), Misc.nullableOfOption<int>(idColorNew), new int?(1), ref outByte1, ref outByte2, ref outByte3, ref errorCode, ref errorText, ref authCode);
            // Authorization is handled by Misc.failIfNoAuth before errorCode is looked at,
            // whatever the error code says.
            Misc.failIfNoAuth(authCode);
            // A set errorCode is only logged. Both branches return Zero, so the enclosing workflow
            // continues and the failure is not raised to the caller.
            if (errorCode.HasValue)
            {
                myLog.logPrint("errore in create tabble importazione", null, false);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Runs computation, which is Tabbles_decl.bg() in ImportTagWorkflow, and then the continuation
    /// that makes the database call.
    /// </summary>
    [global::System.Serializable]
    internal sealed class SequenceCreateTabbleStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal SequenceCreateTabbleStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Delayed body for one tag: Tabbles_decl.bg() completes before CreateTabbleImport runs, so the
    /// database call always follows it.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ImportTagWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.userData uid;

        public string tagName;

        public FSharpOption<int> idColorNew;

        public string fshPath;

        public string fshName;

        public string fshMachineName;

        public string extExt;

        public FSharpOption<int> confidLevel;

        public Db.tabblesEntities dd;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ImportTagWorkflow(Tabbles_decl.userData uid, string tagName, FSharpOption<int> idColorNew, string fshPath, string fshName, string fshMachineName, string extExt, FSharpOption<int> confidLevel, Db.tabblesEntities dd)
        {
            this.uid = uid;
            this.tagName = tagName;
            this.idColorNew = idColorNew;
            this.fshPath = fshPath;
            this.fshName = fshName;
            this.fshMachineName = fshMachineName;
            this.extExt = extExt;
            this.confidLevel = confidLevel;
            this.dd = dd;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> computation = Tabbles_decl.bg();
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new dbImportExport.CreateTabbleImport(uid, tagName, idColorNew, fshPath, fshName, fshMachineName, extExt, confidLevel, dd);
            return AsyncPrimitives.MakeAsync(new dbImportExport.SequenceCreateTabbleStep(computation, binder));
        }
    }

    /// <summary>
    /// Takes the database context last, so the tag's data can be fixed first and dd supplied later.
    /// It returns a Delay, so neither bg() nor createTabble runs until the async is started.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ImportTabbleArgs : FSharpFunc<Db.tabblesEntities, FSharpAsync<Unit>>
    {
        public Tabbles_decl.userData uid;

        public string tagName;

        public FSharpOption<int> idColorNew;

        public string fshPath;

        public string fshName;

        public string fshMachineName;

        public string extExt;

        public FSharpOption<int> confidLevel;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ImportTabbleArgs(Tabbles_decl.userData uid, string tagName, FSharpOption<int> idColorNew, string fshPath, string fshName, string fshMachineName, string extExt, FSharpOption<int> confidLevel)
        {
            this.uid = uid;
            this.tagName = tagName;
            this.idColorNew = idColorNew;
            this.fshPath = fshPath;
            this.fshName = fshName;
            this.fshMachineName = fshMachineName;
            this.extExt = extExt;
            this.confidLevel = confidLevel;
        }

        public override FSharpAsync<Unit> Invoke(Db.tabblesEntities dd)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new dbImportExport.ImportTagWorkflow(uid, tagName, idColorNew, fshPath, fshName, fshMachineName, extExt, confidLevel, dd));
        }
    }

    /// <summary>
    /// Sets the progress bar from the shared counter. AdvanceProgressStep binds it after disp(), so
    /// the bar is written only once disp() has completed.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ProgressUpdateStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public ProgressBar progressBar;

        public FSharpRef<int> iTag;

        public double countTagsF;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ProgressUpdateStep(ProgressBar progressBar, FSharpRef<int> iTag, double countTagsF)
        {
            this.progressBar = progressBar;
            this.iTag = iTag;
            this.countTagsF = countTagsF;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg9)
        {
            // Guard for a zero tag count: dividing by 0.0 would produce an infinite or NaN value
            // for the bar instead of an exception.
            if (countTagsF > 0.0)
            {
                // Maps the counter into the range 0 to 0.09, with each tag adding 0.09 /
                // countTagsF. For example, countTagsF = 30 and iTag = 10 give 0.003 * 10 = 0.03,
                // and iTag = 30 reaches 0.09.
                double num = (0.09 - 0.00) / countTagsF;
                double num2 = iTag.contents;
                double num3 = 0.00 + num * num2;
                progressBar.Value = num3;
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Joins disp() to ProgressUpdateStep, so the bar update waits for disp() to finish.
    /// </summary>
    [global::System.Serializable]
    internal sealed class BindProgressStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal BindProgressStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Advances the progress for one tag: it increments the shared counter and then schedules
    /// disp() followed by the bar update.
    /// </summary>
    [global::System.Serializable]
    internal sealed class AdvanceProgressStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public ProgressBar progressBar;

        public FSharpRef<int> iTag;

        public double countTagsF;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal AdvanceProgressStep(ProgressBar progressBar, FSharpRef<int> iTag, double countTagsF)
        {
            this.progressBar = progressBar;
            this.iTag = iTag;
            this.countTagsF = countTagsF;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The counter is incremented before disp() and the bar update run, so the first update
            // shows iTag = 1 and not 0.
            iTag.contents = iTag.contents + 1;
            FSharpAsync<Unit> computation = Tabbles_decl.disp();
            // ProgressUpdateStep reads iTag.contents when it runs, not when it is created, so it
            // sees every increment made on the same ref up to that moment.
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new dbImportExport.ProgressUpdateStep(progressBar, iTag, countTagsF);
            return AsyncPrimitives.MakeAsync(new dbImportExport.BindProgressStep(computation, binder));
        }
    }

    /// <summary>
    /// Same role as ReturnComputationStep: it ignores the unit it receives and yields the stored
    /// computation2.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ReturnDisplayStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ReturnDisplayStep(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Runs computation1 and then part2's computation, in that order, within the caller's async
    /// context.
    /// </summary>
    [global::System.Serializable]
    internal sealed class SequenceDisplayStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal SequenceDisplayStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    [global::System.Serializable]
    internal sealed partial class ImportCategoryState : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// These field names and types match the constructor arguments of the steps above:
        /// progressBar, iTag and countTagsF of AdvanceProgressStep, colIndexOfOldIndex of
        /// ProcessCategoryStep, and uid of the tag steps.
        /// </summary>
        public ProgressBar progressBar;

        public dbImportExport.ImportContext importDataSet;

        public Tabbles_decl.userData uid;

        public Dictionary<int, int> colIndexOfOldIndex;

        /// <summary>
        /// A FSharpRef so that every step holding it increments and reads one counter instead of
        /// its own copy.
        /// </summary>
        public FSharpRef<int> iTag;

        public double countTagsF;

        /// <summary>
        /// One pair of xTabble and atom_data, held by value because KeyValuePair is a struct.
        /// </summary>
        public KeyValuePair<dbImportExport.xTabble, dbImportExport.atom_data> Entry;
    }
}

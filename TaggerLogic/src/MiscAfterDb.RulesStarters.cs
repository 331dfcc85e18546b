/*
 * Builds F# async functions that apply task rules to paths and resolve a task's path into an
 * optional ctInDbFormat. Two starter kinds take a path and return a delayed async. When that async
 * runs, it builds a fileInDbFormat for the local machine and the user's organization and runs
 * applyTaskRulesToFile. The folder starter only sequences that run with an empty step. The timed
 * file starter binds an elapsed-time check after each path: once 1.3 seconds have passed since a
 * start time shared by every path, it runs disp and then shows the progress window if it is
 * hidden. TaskPathCtResolver chooses a Some or None entry from two flags and returns it through
 * small, already completed async bodies.
 */
using System;
using System.Diagnostics;
using System.Windows;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Tabbles_decl;

public static partial class MiscAfterDb
{
    internal sealed partial class FolderRulesRun<b> : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        /// <summary>
        /// Keeps the rule-applying function, both user data values, the task rules and the abort
        /// check so that Invoke can build the file entry later; each instance serves the one folder
        /// path that FolderRulesStarter.Invoke passes in.
        /// </summary>
        internal FolderRulesRun(Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<b>, Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.fileInDbFormat, Microsoft.FSharp.Core.FSharpFunc<TaggerLibCSharp.ucTaskListItem, Microsoft.FSharp.Core.FSharpFunc<Misc.onlyShowAddedTags, Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<bool>>, Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.userData, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>>>>>>> applyRulesToSingleFileAndShowPopup, Tabbles_decl.userData uid, Tabbles_decl.userData userDataState, Tabbles_decl.taskRules taskRulesState, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<bool>> mustAbort, string filePath)
        {
            this.applyRulesToSingleFileAndShowPopup = applyRulesToSingleFileAndShowPopup;
            this.uid = uid;
            this.UserDataState = userDataState;
            this.TaskRulesState = taskRulesState;
            this.mustAbort = mustAbort;
            this.FilePath = filePath;
        }
        /// <summary>
        /// Runs only when the Delay built in FolderRulesStarter.Invoke is started, so the
        /// fileInDbFormat is created at that moment and not when the starter was called.
        /// </summary>
        public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar)
        {
            // The entry names the local machine through Environment.MachineName and takes the
            // organization from UserDataState; its last argument is true, the same value
            // TaskPathCtResolver uses in its isDir branch.
            Tabbles_decl.fileInDbFormat file = new Tabbles_decl.fileInDbFormat(FilePath, System.Environment.MachineName, UserDataState.udOrganization, true);
            // It is uid, not UserDataState, that goes to applyTaskRulesToFile; UserDataState
            // contributes only the organization to the entry above.
            Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation = MiscAfterDb.applyTaskRulesToFile<b>(applyRulesToSingleFileAndShowPopup, uid, TaskRulesState, mustAbort, file);
            // Sequencing with EmptyUnitAsync makes this run finish only after applyTaskRulesToFile's computation
            // completes; no timing check or progress window is involved on this route.
            Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder = MiscAfterDb.EmptyUnitAsync.EmptyUnitAsyncInstance;
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new MiscAfterDb.SequenceUnitStep(computation, binder));
        }
    }
    /// <summary>
    /// Untimed per-folder starter: runs the rules for a folder through FolderRulesRun and never checks
    /// elapsed time or shows the progress window.
    /// </summary>
    [System.Serializable]
    internal sealed class FolderRulesStarter<b> : Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        /// <summary>
        /// Captured state that is copied into every FolderRulesRun this starter creates. ud
        /// supplies the organization for each file entry, while uid is what applyTaskRulesToFile
        /// receives.
        /// </summary>
        public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<b>, Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.fileInDbFormat, Microsoft.FSharp.Core.FSharpFunc<TaggerLibCSharp.ucTaskListItem, Microsoft.FSharp.Core.FSharpFunc<Misc.onlyShowAddedTags, Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<bool>>, Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.userData, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>>>>>>> applyRulesToSingleFileAndShowPopup;
        public Tabbles_decl.userData uid;
        public Tabbles_decl.userData ud;
        public Tabbles_decl.taskRules tr;
        public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<bool>> mustAbort;
        /// <summary>
        /// Stores the values shared by every folder path later passed to Invoke; constructing the
        /// starter does not start any work.
        /// </summary>
        internal FolderRulesStarter(Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<b>, Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.fileInDbFormat, Microsoft.FSharp.Core.FSharpFunc<TaggerLibCSharp.ucTaskListItem, Microsoft.FSharp.Core.FSharpFunc<Misc.onlyShowAddedTags, Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<bool>>, Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.userData, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>>>>>>> applyRulesToSingleFileAndShowPopup, Tabbles_decl.userData uid, Tabbles_decl.userData ud, Tabbles_decl.taskRules tr, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<bool>> mustAbort)
        {
            this.applyRulesToSingleFileAndShowPopup = applyRulesToSingleFileAndShowPopup;
            this.uid = uid;
            this.ud = ud;
            this.tr = tr;
            this.mustAbort = mustAbort;
        }
        /// <summary>
        /// Each call builds a fresh FolderRulesRun for d and wraps it in Delay, so the rules for d
        /// run only when the returned async is started, and starting it twice repeats the work.
        /// </summary>
        public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(string d)
        {
            return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(new MiscAfterDb.FolderRulesRun<b>(applyRulesToSingleFileAndShowPopup, uid, ud, tr, mustAbort, d));
        }
    }
    /// <summary>
    /// Continuation of ElapsedTimeCheck that shows the progress window only when it is not already
    /// visible. It does its work synchronously inside Invoke and returns a completed empty async in
    /// both branches.
    /// </summary>
    [System.Serializable]
    internal sealed class ShowProgressWindowIfHidden : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// One shared instance is enough because the class holds no fields; ElapsedTimeCheck reuses
        /// it every time the threshold is passed.
        /// </summary>
        internal static readonly ShowProgressWindowIfHidden Instance = new ShowProgressWindowIfHidden();
        internal ShowProgressWindowIfHidden()
        {
        }
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Without this check, every file that finishes after the threshold would call
            // posizionaEMostra again on a window already on screen.
            if (Misc.wndCatProgress.win.IsVisible)
            {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            else
            {
                Misc.wndCatProgress.posizionaEMostra();
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }
    }
    /// <summary>
    /// Activation body for the async built in ElapsedTimeCheck: AsyncPrimitives.Bind starts
    /// computation with ctxt and, once it completes, hands its unit result to binder, whose async
    /// then continues the same activation.
    /// </summary>
    [Serializable]
    internal sealed class ProgressBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
        internal ProgressBindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Continuation bound after each file's rules. It compares the current time with the
    /// taskStartTime captured by FileRulesWithTimingStarter, so every file of one task measures
    /// from the same start.
    /// </summary>
    [Serializable]
    internal sealed class ElapsedTimeCheck : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public DateTime taskStartTime;
        internal ElapsedTimeCheck(DateTime taskStartTime)
        {
            this.taskStartTime = taskStartTime;
        }
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            DateTime taskStartTime = this.taskStartTime;
            DateTime dateTime;
            dateTime = DateTime.Now;
            var timespan = dateTime.Subtract(taskStartTime);
            // The comparison is strictly greater: at exactly 1.3 seconds nothing happens. With
            // taskStartTime 2 seconds ago, TotalSeconds is 2.0, the test passes and the
            // disp-then-show chain is returned. DateTime.Now is local time, so a clock set back
            // can make the span negative and skip the window.
            bool flag = timespan.TotalSeconds > 1.3;
            if (flag)
            {
                // Tabbles_decl.disp() is bound before the window is touched, so the visibility
                // check and posizionaEMostra run after it completes rather than directly in this
                // continuation.
                FSharpAsync<Unit> computation = Tabbles_decl.disp();
                FSharpFunc<Unit, FSharpAsync<Unit>> binder = MiscAfterDb.ShowProgressWindowIfHidden.Instance;
                return AsyncPrimitives.MakeAsync<Unit>(new MiscAfterDb.ProgressBindStep(computation, binder));
            }
            else
            {
                // Below the threshold the continuation is an empty completed async, so a task that
                // finishes quickly never touches the window.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }
    }
    /// <summary>
    /// Sequences applyTaskRulesToFile's computation with ElapsedTimeCheck through AsyncPrimitives.Bind, so the time
    /// check sees completion of that path's rules.
    /// </summary>
    [Serializable]
    internal sealed class ElapsedTimeBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// computation is the rules run for one path and binder is its ElapsedTimeCheck;
        /// FileRulesWithTimingRun sets both once, at construction.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
        internal ElapsedTimeBindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Delayed body for one path in the timed starter: it builds that path's file entry, applies
    /// the task rules and then the elapsed-time check, all from values copied out of
    /// FileRulesWithTimingStarter.
    /// </summary>
    [Serializable]
    internal sealed class FileRulesWithTimingRun<b> : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpFunc<FSharpOption<b>, FSharpFunc<fileInDbFormat, FSharpFunc<TaggerLibCSharp.ucTaskListItem, FSharpFunc<Misc.onlyShowAddedTags, FSharpFunc<bool, FSharpFunc<FSharpFunc<Unit, FSharpAsync<bool>>, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>> applyRulesToSingleFileAndShowPopup;
        public userData uid;
        public userData ud;
        /// <summary>
        /// The same start time for every path of the task; it is passed on unchanged to
        /// ElapsedTimeCheck.
        /// </summary>
        public DateTime taskStartTime;
        public taskRules tr;
        public FSharpFunc<Unit, FSharpAsync<bool>> mustAbort;
        public string path;
        internal FileRulesWithTimingRun(FSharpFunc<FSharpOption<b>, FSharpFunc<fileInDbFormat, FSharpFunc<TaggerLibCSharp.ucTaskListItem, FSharpFunc<Misc.onlyShowAddedTags, FSharpFunc<bool, FSharpFunc<FSharpFunc<Unit, FSharpAsync<bool>>, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>> applyRulesToSingleFileAndShowPopup, userData uid, userData ud, DateTime taskStartTime, taskRules tr, FSharpFunc<Unit, FSharpAsync<bool>> mustAbort, string path)
        {
            this.applyRulesToSingleFileAndShowPopup = applyRulesToSingleFileAndShowPopup;
            this.uid = uid;
            this.ud = ud;
            this.taskStartTime = taskStartTime;
            this.tr = tr;
            this.mustAbort = mustAbort;
            this.path = path;
        }
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // This path is built with the last fileInDbFormat argument false, while
            // FolderRulesRun passes true. The elapsed-time check is bound after applyTaskRulesToFile, so it runs
            // only once rules for this path have completed.
            FSharpAsync<Unit> computation = MiscAfterDb.applyTaskRulesToFile<b>(applyRulesToSingleFileAndShowPopup, uid, tr, mustAbort, new fileInDbFormat(path, System.Environment.MachineName, ud.udOrganization, false));
            // A new ElapsedTimeCheck is made for each path, but each carries the same
            // taskStartTime. Once the task passes 1.3 seconds, every later file completion repeats
            // the disp call and the visibility check.
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new MiscAfterDb.ElapsedTimeCheck(taskStartTime);
            return AsyncPrimitives.MakeAsync<Unit>(new MiscAfterDb.ElapsedTimeBindStep(computation, binder));
        }
    }
    /// <summary>
    /// Timed per-path starter, the counterpart of FolderRulesStarter, that adds the elapsed-time
    /// check after each path's rules. The values given to the constructor are reused for every path
    /// passed to Invoke.
    /// </summary>
    [Serializable]
    internal sealed class FileRulesWithTimingStarter<b> : FSharpFunc<string, FSharpAsync<Unit>>
    {
        public FSharpFunc<FSharpOption<b>, FSharpFunc<fileInDbFormat, FSharpFunc<TaggerLibCSharp.ucTaskListItem, FSharpFunc<Misc.onlyShowAddedTags, FSharpFunc<bool, FSharpFunc<FSharpFunc<Unit, FSharpAsync<bool>>, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>> applyRulesToSingleFileAndShowPopup;
        public userData uid;
        public userData ud;
        public DateTime taskStartTime;
        public taskRules tr;
        public FSharpFunc<Unit, FSharpAsync<bool>> mustAbort;
        internal FileRulesWithTimingStarter(FSharpFunc<FSharpOption<b>, FSharpFunc<fileInDbFormat, FSharpFunc<TaggerLibCSharp.ucTaskListItem, FSharpFunc<Misc.onlyShowAddedTags, FSharpFunc<bool, FSharpFunc<FSharpFunc<Unit, FSharpAsync<bool>>, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>> applyRulesToSingleFileAndShowPopup, userData uid, userData ud, DateTime taskStartTime, taskRules tr, FSharpFunc<Unit, FSharpAsync<bool>> mustAbort)
        {
            this.applyRulesToSingleFileAndShowPopup = applyRulesToSingleFileAndShowPopup;
            this.uid = uid;
            this.ud = ud;
            this.taskStartTime = taskStartTime;
            this.tr = tr;
            this.mustAbort = mustAbort;
        }
        public override FSharpAsync<Unit> Invoke(string path)
        {
            // Delay defers creating the file entry and calling applyTaskRulesToFile until the async is actually
            // run, not when Invoke is called with the path.
            return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(new MiscAfterDb.FileRulesWithTimingRun<b>(applyRulesToSingleFileAndShowPopup, uid, ud, taskStartTime, tr, mustAbort, path));
        }
    }
    /// <summary>
    /// Async body that completes at once with the stored option. TaskPathCtResolver uses it when
    /// neither isDir nor isFile is set, so value there is None.
    /// </summary>
    [System.Serializable]
    internal sealed class CompletedCtOption : FSharpFunc<AsyncActivation<FSharpOption<ctInDbFormat>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpOption<ctInDbFormat> value;
        internal CompletedCtOption(FSharpOption<ctInDbFormat> value)
        {
            this.value = value;
        }
        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<ctInDbFormat>> ctxt)
        {
            return AsyncActivation<FSharpOption<ctInDbFormat>>.Success(ctxt, value);
        }
    }
    /// <summary>
    /// Completes at once, like CompletedCtOption. TaskPathCtResolver uses it in the isFile branch,
    /// where value is Some of an entry whose last argument is false.
    /// </summary>
    [Serializable]
    internal sealed class CompletedCtOptionSecond : FSharpFunc<AsyncActivation<FSharpOption<ctInDbFormat>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpOption<ctInDbFormat> value;
        internal CompletedCtOptionSecond(FSharpOption<ctInDbFormat> value)
        {
            this.value = value;
        }
        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<ctInDbFormat>> ctxt)
        {
            return AsyncActivation<FSharpOption<ctInDbFormat>>.Success(ctxt, value);
        }
    }
    /// <summary>
    /// Completes at once, like CompletedCtOption. It is used in the isDir branch, where value is
    /// Some of an entry whose last argument is true.
    /// </summary>
    [Serializable]
    internal sealed class CompletedCtOptionThird : FSharpFunc<AsyncActivation<FSharpOption<ctInDbFormat>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpOption<ctInDbFormat> value;
        internal CompletedCtOptionThird(FSharpOption<ctInDbFormat> value)
        {
            this.value = value;
        }
        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<ctInDbFormat>> ctxt)
        {
            return AsyncActivation<FSharpOption<ctInDbFormat>>.Success(ctxt, value);
        }
    }
    /// <summary>
    /// Completes at once, like CompletedCtOption. It is used after fail2, in the case where isDir
    /// and isFile are both true, and carries None.
    /// </summary>
    [Serializable]
    internal sealed class CompletedCtOptionFourth : FSharpFunc<AsyncActivation<FSharpOption<ctInDbFormat>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpOption<ctInDbFormat> value;
        internal CompletedCtOptionFourth(FSharpOption<ctInDbFormat> value)
        {
            this.value = value;
        }
        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<ctInDbFormat>> ctxt)
        {
            return AsyncActivation<FSharpOption<ctInDbFormat>>.Success(ctxt, value);
        }
    }
    /// <summary>
    /// Turns the task's path into an optional ctInDbFormat using two flags: isDir, fixed at
    /// construction, and isFile, supplied when the resolver is bound. The entry takes the task's
    /// own path, machine name and organization rather than those of the local machine.
    /// </summary>
    [Serializable]
    internal sealed class TaskPathCtResolver : FSharpFunc<bool, FSharpAsync<FSharpOption<ctInDbFormat>>>
    {
        public taskRules tr;
        public bool isDir;
        internal TaskPathCtResolver(taskRules tr, bool isDir)
        {
            this.tr = tr;
            this.isDir = isDir;
        }
        /// <summary>
        /// Cases: isDir true with isFile false gives Some with last argument true; isDir false with
        /// isFile true gives Some with false; both false gives None; both true calls fail2 and, if
        /// that call returns, gives None.
        /// </summary>
        public override FSharpAsync<FSharpOption<ctInDbFormat>> Invoke(bool isFile)
        {
            FSharpOption<ctInDbFormat> FSharpOption_ctInDbFormat;
            if (this.isDir)
            {
                if (!isFile)
                {
                    // The last argument is true here, matching the entries built by
                    // FolderRulesRun.
                    ctInDbFormat ct = ctInDbFormat.NewCtFile(new fileInDbFormat(tr.trPath, tr.trMachineName, tr.trOrganization, true));
                    FSharpOption_ctInDbFormat = FSharpOption<ctInDbFormat>.Some(ct);
                    return AsyncPrimitives.MakeAsync<FSharpOption<ctInDbFormat>>(new MiscAfterDb.CompletedCtOptionThird(FSharpOption_ctInDbFormat));
                }
                // Reached only when isDir and isFile are both true; if fail2 returns instead of
                // ending the run, the result is None.
                fail2<Unit>("cannot be file and dir at the same time: " + tr.trPath);
                FSharpOption_ctInDbFormat = FSharpOption<ctInDbFormat>.None;
                return AsyncPrimitives.MakeAsync<FSharpOption<ctInDbFormat>>(new MiscAfterDb.CompletedCtOptionFourth(FSharpOption_ctInDbFormat));
            }
            else if (isFile)
            {
                // The last argument is false here, as in the entries built by
                // FileRulesWithTimingRun.
                ctInDbFormat ct2 = ctInDbFormat.NewCtFile(new fileInDbFormat(tr.trPath, tr.trMachineName, tr.trOrganization, false));
                FSharpOption_ctInDbFormat = FSharpOption<ctInDbFormat>.Some(ct2);
                return AsyncPrimitives.MakeAsync<FSharpOption<ctInDbFormat>>(new MiscAfterDb.CompletedCtOptionSecond(FSharpOption_ctInDbFormat));
            }
            else
            {
                // When neither flag is set, the caller receives None rather than an error.
                FSharpOption_ctInDbFormat = FSharpOption<ctInDbFormat>.None;
                return AsyncPrimitives.MakeAsync<FSharpOption<ctInDbFormat>>(new MiscAfterDb.CompletedCtOption(FSharpOption_ctInDbFormat));
            }
        }
    }
    [Serializable]
    internal sealed partial class CtResolveBindStep : FSharpFunc<AsyncActivation<FSharpOption<ctInDbFormat>>, AsyncReturn>
    {
        /// <summary>
        /// computation yields the isFile flag; binder, shaped like TaskPathCtResolver, turns that
        /// flag into the optional entry.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<bool> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<bool, FSharpAsync<FSharpOption<ctInDbFormat>>> binder;
    
        /// <summary>
        /// Bind runs computation first, so the file check finishes before the binder picks a
        /// branch, and the binder's result then completes ctxt.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<ctInDbFormat>> ctxt)
        {
            return AsyncPrimitives.Bind<FSharpOption<ctInDbFormat>, bool>(ctxt, computation, binder);
        }
}
}

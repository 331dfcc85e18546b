/*
 * Runs the opening steps of a database import task. A dispose step awaits disp and then runs a
 * superuser gate. Non-superusers get an error and their task is removed from the window.
 * Superusers see the progress window and a start popup, then bg is awaited before control passes
 * to SuperUserImportStep with every argument unchanged. Helpers show error texts for batch
 * user-data results, send any exception from an import computation to the restore-failure handler,
 * and read the global cancel flag.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Controls;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using static clAsync.Globs;
using static Tabbles_decl;

public static partial class MiscAfterDb
{
    /// <summary>
    /// Ordering matters: disp is fully awaited before the superuser check starts, and all arguments
    /// are forwarded as-is.
    /// </summary>
    public static async Task DisposeThenCheckStep(
        Func<Unit, Task> rebuildAllFilePanelsAndSideTrees_updateCacheBefore,
        Tabbles_decl.task nextTask,
        Func<Tabbles_decl.task, Task> removeTaskFromWnd,
        userData uid,
        string superUserPwd,
        string superUserName,
        ProgressBar progressBar,
        string connectionString)
    {
        await disp();
        await SuperUserCheckStep(
            rebuildAllFilePanelsAndSideTrees_updateCacheBefore,
            nextTask,
            removeTaskFromWnd,
            uid,
            superUserPwd,
            superUserName,
            progressBar,
            connectionString);
    }

    public static async Task SuperUserCheckStep(
        Func<Unit, Task> rebuildAllFilePanelsAndSideTrees_updateCacheBefore,
        Tabbles_decl.task nextTask,
        Func<Tabbles_decl.task, Task> removeTaskFromWnd,
        userData uid,
        string superUserPwd,
        string superUserName,
        ProgressBar progressBar,
        string connectionString)
    {
        // The return ends the task here, so no progress window, popup or import happens for a
        // non-superuser.
        if (! uid.udIsSuperuser)
        {
            MessageBox.Show(sd(Resource1.youAreNotSupervisor2), sd(Resource1.error));
            await removeTaskFromWnd(nextTask);

            return;
        }
        // The progress window and popup are shown before bg is awaited, and the import step starts
        // only after that await completes.
        Misc.wndCatProgress.posizionaEMostra();
        popup.showPopupNoLists(sd(Resource1.infoShort), sd(Resource1.startedImportingDb2), popupKind.PkNormal, Misc.popupColor.PopupColorNormal);
        await bg();
        await SuperUserImportStep(
            rebuildAllFilePanelsAndSideTrees_updateCacheBefore,
            nextTask,
            removeTaskFromWnd,
            uid,
            superUserPwd,
            superUserName,
            progressBar,
            connectionString);
    }

    /// <summary>
    /// Replaces the {E} placeholder with the email, so a text like "{E} exists" becomes "a@b
    /// exists". With no await inside, the method completes synchronously.
    /// </summary>
    public static async Task ExistingOrgUserMessage(string email)
    {
        var msg = sd(Resource1.userExistsInOtherOrg).Replace("{E}", email);
        MessageBox.Show(msg, sd(Resource1.error));
    }

    public static async Task ResultSetErrorMessage(string userEmail, dbFunctionsWithTransactions.resultSetUserDataInBatch err)
    {
        string msg;
        // Only the other-organization email tag produces a user-facing text. Every other tag,
        // default included, calls fail2 with an "impossible" message, so those results are treated
        // as unreachable at this point.
        switch (err.Tag)
        {
            case dbFunctionsWithTransactions.resultSetUserDataInBatch.Tags.resSetUdb_superuserAlreadyLoggedIn:
            {
                msg = fail2<string>("impossible: you are not superuser in tabbles 4- 1svfljgkjk4s");
                break;
            }

            case dbFunctionsWithTransactions.resultSetUserDataInBatch.Tags.resSetUdb_alreadyDefinedEmailInAnotheroRG:
            {
                msg = sd(Resource1.userExistsInOtherOrg).Replace("{E}", userEmail);
                break;
            }

            case dbFunctionsWithTransactions.resultSetUserDataInBatch.Tags.resSetUdb_userRecordAlreadyPresent:
            {
                msg = fail2<string>("impossible 1vfljghk4");
                break;
            }

            case dbFunctionsWithTransactions.resultSetUserDataInBatch.Tags.resSetUdb_becameSuperuserFailedSinceAnotherSuperuserLoggedInTabbles:
            case dbFunctionsWithTransactions.resultSetUserDataInBatch.Tags.resSetUdb_becameSuperuserFailedSomeoneLoggedInTabbles:
            {
                msg = fail2<string>("impossible 1dkjvfkf");
                break;
            }

            default:
            {
                msg = fail2<string>("impossible 1fdjkfdj");
                break;
            }
        }

        MessageBox.Show(msg, sd(Resource1.error));
    }

    /// <summary>
    /// Any exception from computation is passed, together with the task and the removal callback,
    /// to restoreFromFileBackupManualInner3Failed and is not rethrown here.
    /// </summary>
    public static async Task TryImportStep(Tabbles_decl.task nextTask, Func<Tabbles_decl.task, Task> removeTaskFromWnd, Func<Task> computation)
    {
        try
        {
            await computation();
        }
        catch (Exception x)
        {
            await restoreFromFileBackupManualInner3Failed(nextTask, removeTaskFromWnd, x);
        }
    }

    /// <summary>
    /// Reads Misc.gCancelCurrentTask on every call, so a change to the flag is seen at the next
    /// check.
    /// </summary>
    public static bool CancelCheck() => Misc.gCancelCurrentTask;

    [Serializable]
    internal sealed partial class FileCountsLoader : FSharpFunc<Unit, FSharpAsync<Tuple<int?, int?>>>
    {
        public userData uid;
        public fileInDbFormat fileInDb;
        public Db.tabblesEntities dbContext;

        /// <summary>
        /// Stores the user, file and database context in public fields so the F# function object
        /// can use them when invoked.
        /// </summary>
        internal FileCountsLoader(userData uid, fileInDbFormat fileInDb, Db.tabblesEntities dbContext)
        {
            this.uid = uid;
            this.fileInDb = fileInDb;
            this.dbContext = dbContext;
        }
    }
}

using System;
using System.IO.Pipes;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Tabbles_decl;

/// <summary>
/// Types and program-wide values of Misc that only the start-up module names, written from their
/// callers.
/// </summary>
public static partial class Misc
{
    /// <summary>
    /// A path change that the database could not take: RcpFile, a file whose new path is too
    /// long.
    /// </summary>
    public sealed class resultChangePathFileOrFolder
    {
        public static resultChangePathFileOrFolder RcpFile { get; } = new resultChangePathFileOrFolder();
    }

    /// <summary>
    /// The outcome of creating the pipe server: made at the first, second or third try (with the
    /// error of the try before), an error after it was made, or no server at all.
    /// </summary>
    public abstract class createPipeServerResult
    {
        public sealed class CpsrOkFirstTry : createPipeServerResult
        {
            public NamedPipeServerStream Item { get; }

            public CpsrOkFirstTry(NamedPipeServerStream item)
            {
                Item = item;
            }
        }

        public sealed class CpsrOkSecondTry : createPipeServerResult
        {
            public NamedPipeServerStream Item1 { get; }
            public string Item2 { get; }

            public CpsrOkSecondTry(NamedPipeServerStream item1, string item2)
            {
                Item1 = item1;
                Item2 = item2;
            }
        }

        public sealed class CpsrOkThirdTry : createPipeServerResult
        {
            public NamedPipeServerStream Item1 { get; }
            public string Item2 { get; }

            public CpsrOkThirdTry(NamedPipeServerStream item1, string item2)
            {
                Item1 = item1;
                Item2 = item2;
            }
        }

        public sealed class CpsrInternalErrorAfterCreatingPipeServer : createPipeServerResult
        {
            public Exception Item { get; }

            public CpsrInternalErrorAfterCreatingPipeServer(Exception item)
            {
                Item = item;
            }
        }

        public sealed class CpsrFailed : createPipeServerResult
        {
            public string Item { get; }

            public CpsrFailed(string item)
            {
                Item = item;
            }
        }
    }

    /// <summary>
    /// Creates the server end of the named pipe through which another program (the Outlook
    /// add-in) sends messages. The first try uses the default access; the second opens the pipe
    /// to every authenticated user, the third to everyone, for a client that runs as another
    /// user or at another integrity level.
    /// </summary>
    public static FSharpAsync<createPipeServerResult> createPipeServerSafeForMainExe(string pipeName)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<createPipeServerResult>>.FromConverter(_ =>
        {
            createPipeServerResult result;
            try
            {
                result = new createPipeServerResult.CpsrOkFirstTry(new NamedPipeServerStream(pipeName, PipeDirection.In, 1, PipeTransmissionMode.Byte, PipeOptions.None));
            }
            catch (Exception e1)
            {
                try
                {
                    result = new createPipeServerResult.CpsrOkSecondTry(pipeServerOpenTo(pipeName, WellKnownSidType.AuthenticatedUserSid), e1.Message);
                }
                catch (Exception e2)
                {
                    try
                    {
                        result = new createPipeServerResult.CpsrOkThirdTry(pipeServerOpenTo(pipeName, WellKnownSidType.WorldSid), e2.Message);
                    }
                    catch (Exception e3)
                    {
                        result = new createPipeServerResult.CpsrFailed(e1.Message + " / " + e3.Message);
                    }
                }
            }
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(result);
        }));
    }

    private static NamedPipeServerStream pipeServerOpenTo(string pipeName, WellKnownSidType who)
    {
        PipeSecurity security = new PipeSecurity();
        security.AddAccessRule(new PipeAccessRule(new SecurityIdentifier(who, null), PipeAccessRights.ReadWrite, AccessControlType.Allow));
        return new NamedPipeServerStream(pipeName, PipeDirection.In, 1, PipeTransmissionMode.Byte, PipeOptions.None, 0, 0, security);
    }

    /// <summary>
    /// Tabbles deleted from the database, still to be taken off the file panels.
    /// </summary>
    public static FSharpList<phTabble> gAksToRemoveFromFilePanelsBecauseTheyWereDeleted { get; set; } = FSharpList<phTabble>.Empty;

    /// <summary>
    /// Tabbles renamed (old, new), still to be shown under the new name in the file panels.
    /// </summary>
    public static FSharpList<Tuple<phTabble, phTabble>> gAksToUpdateInFilePanelsBecauseTheyWereRenamed { get; set; } = FSharpList<Tuple<phTabble, phTabble>>.Empty;

    /// <summary>
    /// Wakes the updater of the file panels when a change is queued; it looks at its queues every
    /// few seconds in any case.
    /// </summary>
    public static AutoResetEvent gAwakeThreadWhoUpdatesFilePanel { get; } = new AutoResetEvent(false);

    /// <summary>
    /// Wakes the smooth-scroll loop, which then acts on g_smooth_scroll_state.
    /// </summary>
    public static AutoResetEvent gAwakeThreadSmoothScroll { get; } = new AutoResetEvent(false);

    /// <summary>
    /// Files renamed (old, new) in the file system whose new path is not yet in the database;
    /// the categorization loop takes them together with the moved files.
    /// </summary>
    public static FSharpList<Tuple<fileInDbFormat, fileInDbFormat>> gFilesThatWereRenamedInFileSystemButNotYetInDb { get; set; } = FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>.Empty;
}

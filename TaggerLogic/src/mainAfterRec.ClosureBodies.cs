using System;
using System.Linq;
using Db;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using static Tabbles_decl;
using static Misc;
using static dbFunctionsWithTransactions;

/// <summary>
/// The Invoke bodies of mainAfterRec's closures that no file held, written from the steps before
/// and after them.
/// </summary>
public static partial class mainAfterRec
{
    /// <summary>
    /// The item an unknown ct stands for, as the database stores it.
    /// </summary>
    internal static ctInDbFormat ctOfCtu(ctUnknown ctu)
    {
        switch (ctu)
        {
            case ctUnknown.CtuFile file:
                pathAndMachineName p = file.Item.File;
                return ctInDbFormat.NewCtFile(new fileInDbFormat(p.FilePath, p.MachineName, p.Organization, file.Item.IsDir));
            case ctUnknown.CtuUrl url:
                return ctInDbFormat.NewCtUrl(url.Item.Url);
            default:
                return ctInDbFormat.NewCtGen(((ctUnknown.CtuGen)ctu).Item.Generic);
        }
    }

    internal sealed partial class CtuIsInAkFpCapture<TDp>
    {
        /// <summary>
        /// With the open tabbles read, the item is checked against each of them.
        /// </summary>
        public override FSharpAsync<AsyncPayload> Invoke(Unit unitVar) =>
            calcCtuShouldBeInThisFpPart2_canAccessDb(whyIsTheCtBeingUpdated, openAks, fileFilterUntrimmed, ctu, fp, dp, uid);
    }

    internal sealed partial class CtInfoDelayedComputation
    {
        /// <summary>
        /// The tabbles of the item that goes back into the panel, with their data.
        /// </summary>
        public override FSharpAsync<ctInfo> Invoke(Unit unitVar) =>
            getTabblesOfCtIncludingFextensionWithData2(debugInfoCaller, ctToPutBack, uid);
    }

    internal sealed partial class OnCtModifiedCaptureComputation
    {
        /// <summary>
        /// Reads what the panel shows now (whether a folder is open, the filter, the item of the
        /// changed ct if it is there), then decides whether the ct belongs in it.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            bool thereIsAFolderInAtb = fp.ats.Any(at => ActivePtsTabblePredicate.ActivePtsTabblePredicateInstance.Invoke(at));
            string filter = fp.txt_search.Text;
            ctInDbFormat ctLower = sqlServerInterop.ctLowercaseOfCt(ctOfCtu(ctu));
            i_file_item ifi = getActivePanel(fp).Children.OfType<i_file_item>().FirstOrDefault(i => sqlServerInterop.ctLowercaseOfCt(i.ifi_ct).Equals(ctLower));
            FSharpOption<i_file_item> isInFpWithIfi = ifi == null ? null : FSharpOption<i_file_item>.Some(ifi);
            return new CalcCtuShouldBeInFpComputation(ctu, whyIsTheCtBeingUpdated, uid, debugInfoCaller, fp, thereIsAFolderInAtb, filter, isInFpWithIfi, ifi != null).Invoke(null);
        }
    }

    internal sealed partial class GetFilesToMoveQueryCapture
    {
        /// <summary>
        /// The files and folders of this computer stored under the old folder, with the
        /// authorisation answer of the database.
        /// </summary>
        public override FSharpAsync<Tuple<int?, FSharpList<getFilesToMoveResult>>> Invoke(Unit unitVar)
        {
            int? noAuth = null;
            FSharpList<getFilesToMoveResult> files = ListModule.OfSeq(dd.getFilesToMove(ud.udUserName, ud.udPassword, ref noAuth, folderPathOld, Environment.MachineName).ToList());
            return AsyncPrimitives.MakeAsync(new ReturnFilesToMoveResult(new Tuple<int?, FSharpList<getFilesToMoveResult>>(noAuth, files)));
        }
    }

    internal sealed partial class FilesInDbDisplayCapture
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            myLog.logPrint("moving a folder: " + filesInDbStartingWithThatFolder.Length + " items of the database are under it", null, false);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    internal sealed partial class MoveFolderAfterQueryCapture
    {
        /// <summary>
        /// The stored items become files of this user's organisation; the task that moves them is
        /// made on the UI thread.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(FSharpList<getFilesToMoveResult> filesToMove)
        {
            FSharpList<fileInDbFormat> files = ListModule.OfSeq(filesToMove.Select(f => new fileInDbFormat(f.path, f.machineName, ud.udOrganization, f.isDir)));
            FSharpFunc<Unit, FSharpAsync<Unit>> createTask = new MoveFolderTaskCreator(folderPathOld, folderPathNew, files);
            return AsyncPrimitives.MakeAsync(new BindUnitToUnitI(disp(), createTask));
        }
    }
}

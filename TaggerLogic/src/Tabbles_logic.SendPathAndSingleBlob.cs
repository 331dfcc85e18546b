/*
 * Turns file-system paths into database file records for the current machine and the user's
 * organization, running as deferred F# asyncs that do nothing until started. Each path first goes
 * through the async directory check, because every record built here carries that flag. sendPath
 * hands its one record to the clipboard paste step. The tagging methods wrap records as file
 * content: the list overload builds each one through the single-path overload and returns an
 * optional list.
 */
using System;

using static Tabbles_decl;
using System.Windows.Controls;

using System.Windows;
using static DriveLogger;
using static mainRec;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;

public static partial class Tabbles_logic
{

    /// <summary>
    /// The paste step can start only after the directory check, because the record it receives is
    /// built from that result; its own result is dropped and unit is returned.
    /// </summary>
    public static FSharpAsync<Unit> sendPath(userData uid, string path) =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FuncConvert.FromFunc(
            (Unit unitVar) =>
            ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(
                directoryExists(path),
                FuncConvert.FromFunc((bool diresi) => {
                    var fir = new fileInDbFormat(path, Environment.MachineName, uid.udOrganization, diresi);
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(
                        pasteFilesInClipboardToDir(fir),
                        FuncConvert.FromFunc(
                        (Unit pasted) =>
                        ExtraTopLevelOperators.DefaultAsyncBuilder.Return<Unit>(default(Unit))));
                }))));

    public static FSharpAsync<ctInDbFormat> tagFilesAsSingleBlob(userData uid, string path) =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<ctInDbFormat>(FuncConvert.FromFunc((Unit unitVar) =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(
            directoryExists(path),
            FuncConvert.FromFunc((bool is_dir) => {
                // The machine name is read when the async runs, not when it is created, because
                // Delay defers this whole lambda.
                var val = ctInDbFormat.NewCtFile(new fileInDbFormat(path, Environment.MachineName, uid.udOrganization, is_dir));
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(
                    val);
            }))));

    public static FSharpAsync<FSharpOption<FSharpList<ctInDbFormat>>> tagFilesAsSingleBlob(userData uid, FSharpList<string> paths) =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FuncConvert.FromFunc((Unit unitVar) => {
            FSharpOption<FSharpList<ctInDbFormat>> val;
            // If any path begins with two backslashes, the whole batch yields None before any
            // directory check runs; for example, a list holding one such path and one local path
            // gives None.
            if(SeqModule.Exists(FuncConvert.FromFunc((string path) => path.StartsWith(@"\\")), paths)) {
                // In C#, null is how the F# option None appears.
                val = null;
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(val);
            }
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(
                Misc.execTasks(ListModule.Map(
                    FuncConvert.FromFunc((string path) => tagFilesAsSingleBlob(uid, path)),
                    paths)),
                FuncConvert.FromFunc((FSharpList<ctInDbFormat> l2) => {
                        // TailOrNull is null only for the empty F# list, so an empty result gives
                        // None, and a list of one or more records gives Some.
                        val
                        = l2.TailOrNull == null
                        ? null as FSharpOption<FSharpList<ctInDbFormat>>
                        : FSharpOption<FSharpList<ctInDbFormat>>.Some(l2);
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(val);
                }));
        }));
}

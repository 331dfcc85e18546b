/*
 * Wires two buttons of the files-not-found window to asynchronous work over the same list of
 * missing files. Each click handler wraps its workflow in
 * Misc.catchAsyncExcAndShowCrashExceptCanceled and starts it with StartImmediate, so the work
 * begins on the thread that raised the click. The location button passes the list and a recursive
 * directory iterator to a three-argument buttonSpecifyLocationClicked overload. The purge button
 * runs specifyPathPurgeCts, which drives a progress-bar operation with one step per file.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

public static partial class MiscAfterDb2
{
    public static void buttonSpecifyLocationClicked(FSharpList<Tabbles_decl.fileInDbFormat> files_not_found,
                                                    TaggerLibCSharp.wnd_files_not_found wnd)
    {
        RoutedEventHandler eventDelegate = delegate(object s, RoutedEventArgs ea)
        {
            // Typing the method group as a Func lets FuncConvert.FromFunc turn the five-argument
            // iterator into the FSharpFunc the overload takes.
            Func<FSharpList<DirectoryInfo>,
                 FSharpFunc<string, FSharpAsync<Unit>>,
                 FSharpFunc<string, FSharpAsync<Unit>>,
                 FSharpFunc<Unit, bool>,
                 FSharpFunc<Unit, FSharpAsync<bool>>,
                 FSharpAsync<Unit>> iterDirs = Misc.iterFilesInDirRecursively;

            // Delay defers calling the overload until the workflow starts, and the continuation
            // discards its result, returning unit.
            var res =
                ExtraTopLevelOperators.DefaultAsyncBuilder
                    .Delay(FuncConvert.FromFunc((Unit unitVar) =>
                        ExtraTopLevelOperators.DefaultAsyncBuilder
                            .Bind(buttonSpecifyLocationClicked(files_not_found, FuncConvert.FromFunc(iterDirs), wnd),
                                  FuncConvert.FromFunc((Unit _arg3) => ExtraTopLevelOperators.DefaultAsyncBuilder.Return<Unit>(null)))));

            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(res), null);
        };

        // Each call adds another handler, so calling this twice for one window runs the work twice
        // per click.
        wnd.button_specify_location.Click += eventDelegate;
    }

    public static FSharpAsync<Unit> specifyPathPurgeCts(FSharpList<Tabbles_decl.fileInDbFormat> files_not_found,
                                                        TaggerLibCSharp.wnd_files_not_found wnd)
    {
        // Each missing file becomes one entry, so the list length below is the progress total; an
        // empty list gives zero steps.
        var new_path_file_cts =
            ListModule.Map(FuncConvert.FromFunc((Tabbles_decl.fileInDbFormat fi) => Tabbles_decl.ctInDbFormat.NewCtFile(fi)),
                           files_not_found);

        FSharpFunc<Unit, Unit> f_ui = new FilesNotFoundWorker(files_not_found, wnd);

        var actionSteps = new_path_file_cts.Length;

        var pp3 =
            progressBar.executeLongBlockingOperation<Unit>(null,
                                                           FSharpOption<double>.Some(actionSteps),
                                                           MakeCtProgressHandler<CancellationToken>(new_path_file_cts),
                                                           f_ui,
                                                           null,
                                                           FSharpOption<Window>.Some(wnd));

        // The operation's tuple of a flag and an optional result is ignored, so callers only see
        // completion or an exception.
        return ExtraTopLevelOperators.DefaultAsyncBuilder
                    .Bind(pp3,
                          FuncConvert.FromFunc((Tuple<bool, FSharpOption<Unit>> _arg2) => ExtraTopLevelOperators.DefaultAsyncBuilder.Zero()));
    }

    public static void buttonFilesNotFoundOnDisk_Clicked(FSharpList<Tabbles_decl.fileInDbFormat> files_not_found,
                                                         TaggerLibCSharp.wnd_files_not_found wnd)
    {
        RoutedEventHandler eventDelegate = delegate(object s, RoutedEventArgs ea)
        {
            var pp =
                ExtraTopLevelOperators.DefaultAsyncBuilder
                    .Delay(FuncConvert.FromFunc((Unit unitVar) => specifyPathPurgeCts(files_not_found, wnd)));

            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(pp), null);
        };

        wnd.btn_purge.Click += eventDelegate;
    }
}

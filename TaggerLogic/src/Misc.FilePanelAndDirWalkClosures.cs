using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using static Tabbles_decl;

/// <summary>
/// The file panel and file system closures of Misc that no file of the module held.
/// </summary>
public static partial class Misc
{
    /// <summary>
    /// Empties the panel's search box; true when it held a filter.
    /// </summary>
    internal sealed class ResetFilterClosure : FSharpFunc<Unit, FSharpAsync<bool>>
    {
        public wnd_file_panel fp;

        internal ResetFilterClosure(wnd_file_panel fp)
        {
            this.fp = fp;
        }

        public override FSharpAsync<bool> Invoke(Unit unitVar)
        {
            bool wasFiltering = trasforma_pattern_togliendo_search(fp.txt_search.Text).Trim() != "";
            if (wasFiltering)
            {
                fp.txt_search.Text = "";
            }
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(wasFiltering);
        }
    }

    internal sealed class EmptyDirectoryListAsync : AsyncValue<FSharpList<DirectoryInfo>> { internal EmptyDirectoryListAsync(FSharpList<DirectoryInfo> value) : base(value) { } }

    /// <summary>
    /// Walks the folders of the frontier one level at a time: each folder is handed to
    /// funForEachDir and each of its files to fun_for_each_file, then its subfolders form the next
    /// frontier. The walk stops when exitNormally says the work is done; it raises
    /// UserAbortedGetFilesRecursive when mustAbort says the user stopped it. A subfolder list
    /// that cannot be read because the path is too long counts as empty.
    /// </summary>
    internal sealed class RecursiveDirIterator : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpList<DirectoryInfo> frontiera;
        public FSharpFunc<string, FSharpAsync<Unit>> funForEachDir;
        public FSharpFunc<string, FSharpAsync<Unit>> fun_for_each_file;
        public FSharpFunc<Unit, bool> exitNormally;
        public FSharpFunc<Unit, FSharpAsync<bool>> mustAbort;

        internal RecursiveDirIterator(FSharpList<DirectoryInfo> frontiera, FSharpFunc<string, FSharpAsync<Unit>> funForEachDir, FSharpFunc<string, FSharpAsync<Unit>> fun_for_each_file, FSharpFunc<Unit, bool> exitNormally, FSharpFunc<Unit, FSharpAsync<bool>> mustAbort)
        {
            this.frontiera = frontiera;
            this.funForEachDir = funForEachDir;
            this.fun_for_each_file = fun_for_each_file;
            this.exitNormally = exitNormally;
            this.mustAbort = mustAbort;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
            if (frontiera.IsEmpty || exitNormally.Invoke(null))
            {
                return builder.Zero();
            }
            DirectoryInfo dir = frontiera.Head;
            FSharpList<DirectoryInfo> rest = frontiera.Tail;
            return builder.Bind(mustAbort.Invoke(null), FSharpFunc<bool, FSharpAsync<Unit>>.FromConverter(abort =>
            {
                if (abort)
                {
                    throw new UserAbortedGetFilesRecursive();
                }
                FSharpAsync<Unit> files = builder.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(u =>
                    builder.For(dir.EnumerateFiles().Select(f => f.FullName), fun_for_each_file)));
                FSharpAsync<FSharpList<DirectoryInfo>> subdirs = builder.TryWith(
                    builder.Delay(FSharpFunc<Unit, FSharpAsync<FSharpList<DirectoryInfo>>>.FromConverter(u => builder.Return(ListModule.OfArray(dir.GetDirectories())))),
                    FSharpFunc<Exception, FSharpAsync<FSharpList<DirectoryInfo>>>.FromConverter(emptyListOnPathTooLong));
                return builder.Bind(funForEachDir.Invoke(dir.FullName), FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(u1 =>
                    builder.Bind(files, FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(u2 =>
                        builder.Bind(subdirs, FSharpFunc<FSharpList<DirectoryInfo>, FSharpAsync<Unit>>.FromConverter(children =>
                            iterFilesInDirRecursively(ListModule.Append(rest, children), funForEachDir, fun_for_each_file, exitNormally, mustAbort)))))));
            }));
        }
    }

    /// <summary>
    /// Raised inside a recursive walk of folders when the user stops it.
    /// </summary>
    [Serializable]
    public class UserAbortedGetFilesRecursive : Exception
    {
    }

    /// <summary>
    /// How a recursive walk of taggables ended.
    /// </summary>
    public sealed class iterCtsResult : FsStructural<iterCtsResult>
    {
        private iterCtsResult(int tag) : base(tag)
        {
        }

        public static iterCtsResult IcrOk { get; } = new iterCtsResult(0);
        public static iterCtsResult IcrUserAborted { get; } = new iterCtsResult(1);
    }

    /// <summary>
    /// The file items the panel shows, in order.
    /// </summary>
    internal sealed class AllIfisProvider : FSharpFunc<Unit, FSharpAsync<FSharpList<i_file_item>>>
    {
        public wnd_file_panel fp;

        internal AllIfisProvider(wnd_file_panel fp)
        {
            this.fp = fp;
        }

        public override FSharpAsync<FSharpList<i_file_item>> Invoke(Unit unitVar)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(ListModule.OfSeq(getActivePanel(fp).Children.OfType<i_file_item>()));
        }
    }

    /// <summary>
    /// Marks as selected the panel's items whose taggable is among selected_cts and clears the
    /// selection of the others.
    /// </summary>
    internal sealed class SetSelectedStateAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public IEnumerable<ctInDbFormat> selected_cts;
        public wnd_file_panel fp;

        internal SetSelectedStateAsync(IEnumerable<ctInDbFormat> selected_cts, wnd_file_panel fp)
        {
            this.selected_cts = selected_cts;
            this.fp = fp;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
            HashSet<ctInDbFormat> selected = new HashSet<ctInDbFormat>(selected_cts, HashIdentity.Structural<ctInDbFormat>());
            return builder.Bind(allIfisInFp(fp), FSharpFunc<FSharpList<i_file_item>, FSharpAsync<Unit>>.FromConverter(ifis =>
            {
                foreach (i_file_item ifi in ifis)
                {
                    if (selected.Contains(ifi.ifi_ct))
                    {
                        ifi.ifi_state = ifi_st.selected;
                    }
                    else if (ifi.ifi_state == ifi_st.selected)
                    {
                        ifi.ifi_state = ifi_st.ifi_st_none;
                    }
                }
                return builder.Zero();
            }));
        }
    }
}

using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

/// <summary>
/// Types and members of Misc that the data modules (sqlServerInterop, dbFunctionsWithTransactions,
/// dbImportExport) use and no other file holds.
/// </summary>
public static partial class Misc
{
    /// <summary>
    /// Whether a change to items also recomputes the suggested tabbles and updates the tabbles.
    /// </summary>
    public sealed class recalculateSuggestedAndUpdateAks
    {
        internal recalculateSuggestedAndUpdateAks(int tag) { Tag = tag; }
        public int Tag { get; }
        public static recalculateSuggestedAndUpdateAks RecalculateSuggestedAndUpdateAks_Slow { get; } = new recalculateSuggestedAndUpdateAks(0);
        public static recalculateSuggestedAndUpdateAks DoNotUpdateAks { get; } = new recalculateSuggestedAndUpdateAks(1);
    }

    /// <summary>
    /// Why an item shown in the file panels is being updated.
    /// </summary>
    public sealed class whyIsTheCtBeingUpdated
    {
        internal whyIsTheCtBeingUpdated(int tag) { Tag = tag; }
        public int Tag { get; }
        public static whyIsTheCtBeingUpdated WctbuContentChanged { get; } = new whyIsTheCtBeingUpdated(0);
        public static whyIsTheCtBeingUpdated WctbuRenamed { get; } = new whyIsTheCtBeingUpdated(1);
        public static whyIsTheCtBeingUpdated WctbuCreated { get; } = new whyIsTheCtBeingUpdated(2);
        public static whyIsTheCtBeingUpdated WctbuMoved { get; } = new whyIsTheCtBeingUpdated(3);
        public static whyIsTheCtBeingUpdated WctbuTagsChanged { get; } = new whyIsTheCtBeingUpdated(4);
        public override string ToString() => new[] { "WctbuContentChanged", "WctbuRenamed", "WctbuCreated", "WctbuMoved", "WctbuTagsChanged" }[Tag];
    }

    /// <summary>
    /// A path as stored in the database, with its machine name and organisation.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class pathAndMachineName
    {
        internal string _FilePath;
        internal string _MachineName;
        internal int _Organization;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string FilePath => _FilePath;

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string MachineName => _MachineName;

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public int Organization => _Organization;

        public pathAndMachineName(string FilePath, string MachineName, int Organization)
        {
            _FilePath = FilePath;
            _MachineName = MachineName;
            _Organization = Organization;
        }
    }

    /// <summary>
    /// A file or folder that may or may not be in the database, with the other path it may
    /// stand under (the old path of a rename).
    /// </summary>
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class fileKeyUnknown
    {
        internal pathAndMachineName _File;
        internal bool _IsDir;
        internal FSharpOption<pathAndMachineName> _OtherPath;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public pathAndMachineName File => _File;

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public bool IsDir => _IsDir;

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public FSharpOption<pathAndMachineName> OtherPath => _OtherPath;

        public fileKeyUnknown(pathAndMachineName File, bool IsDir, FSharpOption<pathAndMachineName> OtherPath)
        {
            _File = File;
            _IsDir = IsDir;
            _OtherPath = OtherPath;
        }
    }

    /// <summary>
    /// A web link that may or may not be in the database.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class urlUnknown
    {
        internal Tabbles_decl.logicalUrl _Url;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public Tabbles_decl.logicalUrl Url => _Url;

        public urlUnknown(Tabbles_decl.logicalUrl Url)
        {
            _Url = Url;
        }
    }

    /// <summary>
    /// A command-line item that may or may not be in the database.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class genUnknown
    {
        internal Tabbles_decl.logicalGeneric _Generic;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public Tabbles_decl.logicalGeneric Generic => _Generic;

        public genUnknown(Tabbles_decl.logicalGeneric Generic)
        {
            _Generic = Generic;
        }
    }

    /// <summary>
    /// An item that may or may not be in the database: a file or folder, a web link or a command
    /// line.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract class ctUnknown
    {
        public abstract int Tag { get; }

        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static ctUnknown NewCtuFile(fileKeyUnknown item) => new CtuFile(item);

        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        public static ctUnknown NewCtuUrl(urlUnknown item) => new CtuUrl(item);

        [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
        public static ctUnknown NewCtuGen(genUnknown item) => new CtuGen(item);

        public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ctUnknown, string>>(new PrintfFormat<FSharpFunc<ctUnknown, string>, Unit, string, string, ctUnknown>("%+A")).Invoke(this);

        public sealed class CtuFile : ctUnknown
        {
            internal readonly fileKeyUnknown item;

            internal CtuFile(fileKeyUnknown item)
            {
                this.item = item;
            }

            public override int Tag => 0;

            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            public fileKeyUnknown Item => item;
        }

        public sealed class CtuUrl : ctUnknown
        {
            internal readonly urlUnknown item;

            internal CtuUrl(urlUnknown item)
            {
                this.item = item;
            }

            public override int Tag => 1;

            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            public urlUnknown Item => item;
        }

        public sealed class CtuGen : ctUnknown
        {
            internal readonly genUnknown item;

            internal CtuGen(genUnknown item)
            {
                this.item = item;
            }

            public override int Tag => 2;

            [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
            public genUnknown Item => item;
        }
    }

    /// <summary>
    /// A file and whether the user has tagged it.
    /// </summary>
    public sealed class logicalFileWithTagInfo
    {
        public logicalFileWithTagInfo(Tabbles_decl.fileInDbFormat lftiFile, bool lftiIsTagged) { }
    }

    /// <summary>
    /// A file with the overlay value the shell handlers show for it: one for each of the four
    /// confidentiality handlers, and the one shown when confidentiality is off.
    /// </summary>
    public sealed class logicalFileWithTagInfoAllTogether
    {
        public Tabbles_decl.fileInDbFormat LogicalFile { get; }
        public int CorrectValue { get; }
        public int CorrectValueHandler0 { get; }
        public int CorrectValueHandler1 { get; }
        public int CorrectValueHandler2 { get; }
        public int CorrectValueHandler3 { get; }

        public logicalFileWithTagInfoAllTogether(Tabbles_decl.fileInDbFormat LogicalFile, int CorrectValue, int CorrectValueHandler0, int CorrectValueHandler1, int CorrectValueHandler2, int CorrectValueHandler3)
        {
            this.LogicalFile = LogicalFile;
            this.CorrectValue = CorrectValue;
            this.CorrectValueHandler0 = CorrectValueHandler0;
            this.CorrectValueHandler1 = CorrectValueHandler1;
            this.CorrectValueHandler2 = CorrectValueHandler2;
            this.CorrectValueHandler3 = CorrectValueHandler3;
        }
    }

    /// <summary>
    /// Items whose tags changed, and when, queued for the file panels to show.
    /// </summary>
    public sealed class operationUpdateTagsOfCts
    {
        public FSharpList<Tabbles_decl.ctInDbFormat> ouCts { get; }

        public operationUpdateTagsOfCts(FSharpList<Tabbles_decl.ctInDbFormat> ouCts, DateTime ouTime)
        {
            this.ouCts = ouCts;
        }
    }

    /// <summary>
    /// Which name a folder tabble is shown by: its readable name or the file name of its path.
    /// </summary>
    public sealed class whatNameForFolderTabble
    {
        internal whatNameForFolderTabble(int tag) { Tag = tag; }
        public int Tag { get; }
        public static whatNameForFolderTabble WhatNameForFolderTabble_readableName { get; } = new whatNameForFolderTabble(0);
        public static whatNameForFolderTabble WhatNameForFolderTabble_fileName { get; } = new whatNameForFolderTabble(1);
        public bool IsWhatNameForFolderTabble_fileName => Tag == 1;
    }

    /// <summary>
    /// The name of a tabble as the menus and messages show it. A folder tabble is named by its
    /// readable name or by the last part of its path, as whatName asks; any other tabble by the
    /// text DescribeTabble gives it.
    /// </summary>
    public static string stringOfAkForTabble(whatNameForFolderTabble whatName, Tabbles_decl.phTabble ak)
    {
        if (whatName.IsWhatNameForFolderTabble_fileName
            && ak is Tabbles_decl.phTabble.PhysicalSetCase set
            && set.Item is Tabbles_decl.physicalTabbleSet.PtsFolder folder)
        {
            string path = removeTrailingSlash(folder.Item.lfPath);
            string name = System.IO.Path.GetFileName(path);
            // A drive root such as "D:\" has no file name, so the path itself names it.
            return string.IsNullOrEmpty(name) ? folder.Item.lfPath : name;
        }
        return DescribeTabble(ak);
    }

    /// <summary>The text that stands for an item in the log: its path, address or command line.</summary>
    public static string stringOfCtForDebug(Tabbles_decl.ctInDbFormat ct)
    {
        switch (ct)
        {
            case Tabbles_decl.ctInDbFormat.CtFile file:
                return file.Item.fiPath + " (" + file.Item.fiMachineName + ")";
            case Tabbles_decl.ctInDbFormat.CtUrl url:
                return url.Item.luUrl;
            default:
                return ((Tabbles_decl.ctInDbFormat.CtGen)ct).Item.lgCommandLine;
        }
    }

    /// <summary>The path without one trailing backslash or slash, if it ends with one.</summary>
    public static string removeTrailingSlash(string path)
    {
        if (path.EndsWith("\\") || path.EndsWith("/"))
        {
            return path.Substring(0, path.Length - 1);
        }
        return path;
    }

    /// <summary>The root of the path (such as "C:\" or "\\server\share"), or None when it has none.</summary>
    public static FSharpOption<string> getPathRootMaybe2(string path)
    {
        try
        {
            string root = System.IO.Path.GetPathRoot(path);
            return string.IsNullOrEmpty(root) ? null : FSharpOption<string>.Some(root);
        }
        catch (ArgumentException)
        {
            return null;
        }
    }

    public static bool fi_is_not_system_or_hidden(System.IO.FileInfo fi)
    {
        return (fi.Attributes & (System.IO.FileAttributes.System | System.IO.FileAttributes.Hidden)) == 0;
    }

    public static bool di_is_not_system_or_hidden(System.IO.DirectoryInfo di)
    {
        return (di.Attributes & (System.IO.FileAttributes.System | System.IO.FileAttributes.Hidden)) == 0;
    }

    /// <summary>A point written as "x,y".</summary>
    public static System.Windows.Point point_of_string(string s)
    {
        return System.Windows.Point.Parse(s);
    }

    public static FSharpOption<T> optionOfNullable<T>(T? n) where T : struct
    {
        return n.HasValue ? FSharpOption<T>.Some(n.Value) : null;
    }

    /// <summary>True when the nullable holds a value equal to b.</summary>
    public static bool nullEq<T>(T? a, T b) where T : struct
    {
        return a.HasValue && a.Value.Equals(b);
    }

    /// <summary>The value of the option for a stored procedure parameter, DBNull when it is None.</summary>
    public static object dbnullOfOption<T>(FSharpOption<T> o)
    {
        return o == null ? (object)DBNull.Value : o.Value;
    }

    /// <summary>The value under the key; an absent key throws KeyNotFoundException.</summary>
    public static V itemDic<K, V>(System.Collections.Generic.Dictionary<K, V> d, K k)
    {
        return d[k];
    }

    /// <summary>The value under the key, or def when the key is absent.</summary>
    public static V itemDefault<K, V>(System.Collections.Generic.Dictionary<K, V> d, K k, V def)
    {
        V v;
        return d.TryGetValue(k, out v) ? v : def;
    }

    /// <summary>
    /// Runs the computations one after the other, in the order of the list, and gives their
    /// results in the same order.
    /// </summary>
    public static FSharpAsync<FSharpList<T>> execTasks<T>(FSharpList<FSharpAsync<T>> tasks)
    {
        FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
        if (tasks.IsEmpty)
        {
            return builder.Return(FSharpList<T>.Empty);
        }
        return builder.Bind(tasks.Head, FSharpFunc<T, FSharpAsync<FSharpList<T>>>.FromConverter(head =>
            builder.Bind(execTasks(tasks.Tail), FSharpFunc<FSharpList<T>, FSharpAsync<FSharpList<T>>>.FromConverter(rest =>
                builder.Return(FSharpList<T>.Cons(head, rest))))));
    }

    /// <summary>The values of the options that are Some, in their order.</summary>
    public static FSharpAsync<FSharpList<T>> selsomAsync<T>(FSharpAsync<FSharpList<FSharpOption<T>>> computation)
    {
        FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
        return builder.Bind(computation, FSharpFunc<FSharpList<FSharpOption<T>>, FSharpAsync<FSharpList<T>>>.FromConverter(options =>
            builder.Return(ListModule.Choose(FSharpFunc<FSharpOption<T>, FSharpOption<T>>.FromConverter(o => o), options))));
    }

    /// <summary>Whether the tabble lists show, beside the user's own tags, those of the users he supervises.</summary>
    public static bool gShowTagsOfSubordinateUsers { get; set; } = false;

    /// <summary>
    /// Paths whose change the shell is told of in one batch every three seconds; whoever reads
    /// the queue empties it.
    /// </summary>
    public static System.Collections.Generic.Queue<string> gFilesToCallShChangeNotifyFlushEvery3Secs { get; } = new System.Collections.Generic.Queue<string>();

    /// <summary>The folder the program runs from.</summary>
    public static string g_tabbles_root_dir_common { get; } = AppDomain.CurrentDomain.BaseDirectory;

    /// <summary>The user's pictures folder, written {PICS_DIR} in exported paths.</summary>
    public static string g_tabbles_img_dir { get; } = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);

    /// <summary>The user's documents folder, written {DOCS_DIR} in exported paths.</summary>
    public static string g_tabbles_docs_dir { get; } = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);

    /// <summary>The small window that floats over the others while a long categorization runs.</summary>
    public sealed class catProgressWindow
    {
        public TaggerLibCSharp.wndFloatingProgress win;

        /// <summary>Creates the window the first time, puts it at the bottom right of the work area and shows it.</summary>
        public void posizionaEMostra()
        {
            if (win == null)
            {
                win = new TaggerLibCSharp.wndFloatingProgress();
            }
            win.Show();
            System.Windows.Rect area = System.Windows.SystemParameters.WorkArea;
            win.Left = area.Right - win.ActualWidth;
            win.Top = area.Bottom - win.ActualHeight;
        }
    }

    // Kept as object and made on first use, so that Misc starts where no WPF is present.
    private static object wndCatProgressValue;

    public static catProgressWindow wndCatProgress
    {
        get { return (catProgressWindow)(wndCatProgressValue ?? (wndCatProgressValue = new catProgressWindow())); }
    }
    /// <summary>
    /// Caches the answers of f by argument: the getter answers from the cache when it can and
    /// otherwise asks f and keeps the answer; the second function empties the cache and the third
    /// forgets one argument. name tells the caches apart in a debugger.
    /// </summary>
    public static Tuple<FSharpFunc<b, FSharpAsync<c>>, FSharpFunc<Unit, Unit>, FSharpFunc<b, Unit>> memoizeAsync<a, b, c>(a name, FSharpFunc<b, FSharpAsync<c>> f)
    {
        var cache = new System.Collections.Generic.Dictionary<b, c>(HashIdentity.Structural<b>());
        FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
        FSharpFunc<b, FSharpAsync<c>> getter = FSharpFunc<b, FSharpAsync<c>>.FromConverter(key => builder.Delay(FSharpFunc<Unit, FSharpAsync<c>>.FromConverter(unitVar =>
        {
            c cached;
            lock (cache)
            {
                if (cache.TryGetValue(key, out cached))
                {
                    return builder.Return(cached);
                }
            }
            return builder.Bind(f.Invoke(key), FSharpFunc<c, FSharpAsync<c>>.FromConverter(value =>
            {
                lock (cache)
                {
                    cache[key] = value;
                }
                return builder.Return(value);
            }));
        })));
        FSharpFunc<Unit, Unit> reset = FSharpFunc<Unit, Unit>.FromConverter(unitVar =>
        {
            lock (cache)
            {
                cache.Clear();
            }
            return null;
        });
        FSharpFunc<b, Unit> remove = FSharpFunc<b, Unit>.FromConverter(key =>
        {
            lock (cache)
            {
                cache.Remove(key);
            }
            return null;
        });
        return Tuple.Create(getter, reset, remove);
    }
}

/*
 * Turns sections of an import XML document into F# async computations and fills a content-data
 * dictionary. Each class is an F# function object: its fields hold the values it captures and
 * Invoke runs its body. LoadFilesAsync and LoadAddFilesAsync each map the "file" children of one
 * section to per-element asyncs and run them through Misc.execTasks. A Bind wrapper then hands the
 * resulting list to a continuation. AppendUrlsAsync has the binder shape for adding parsed
 * "add_urls" entries after a file list. The Store* functions write parsed items into a shared
 * Dictionary keyed by ContentKind.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

public static partial class dbImportExport
{
    /// <summary>
    /// Async body that, when the async is run, uses AsyncPrimitives.Bind to run computation and
    /// pass its list to binder. The result of binder becomes the result of the whole async.
    /// LoadFilesAsync builds one of these to chain the per-file tasks to ReturnFileList.Instance.
    /// </summary>
    [Serializable]
    internal sealed class BindAsyncContinuation : FSharpFunc<AsyncActivation<FSharpList<xfileMaybeUntranslatable>>, AsyncReturn>
    {
        public FSharpAsync<FSharpList<xfileMaybeUntranslatable>> computation;
        public FSharpFunc<FSharpList<xfileMaybeUntranslatable>, FSharpAsync<FSharpList<xfileMaybeUntranslatable>>> binder;

        internal BindAsyncContinuation(FSharpAsync<FSharpList<xfileMaybeUntranslatable>> computation, FSharpFunc<FSharpList<xfileMaybeUntranslatable>, FSharpAsync<FSharpList<xfileMaybeUntranslatable>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpList<xfileMaybeUntranslatable>> ctxt)
        {
            return AsyncPrimitives.Bind<FSharpList<xfileMaybeUntranslatable>, FSharpList<xfileMaybeUntranslatable>>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Builds the async that reads the "files" section of root. The captured disk-id map, path
    /// resolver and user data are handed unchanged to ParseFileElement for every file element.
    /// </summary>
    [Serializable]
    internal sealed class LoadFilesAsync : FSharpFunc<Unit, FSharpAsync<FSharpList<xfileMaybeUntranslatable>>>
    {
        public Dictionary<string, string> pathOfDiskId;
        public XElement root;
        public FSharpFunc<string, string> PathResolver;
        public Tabbles_decl.userData uid;

        internal LoadFilesAsync(Dictionary<string, string> pathOfDiskId, XElement root, FSharpFunc<string, string> un, Tabbles_decl.userData uid)
        {
            this.pathOfDiskId = pathOfDiskId;
            this.root = root;
            this.PathResolver = un;
            this.uid = uid;
        }

        public override FSharpAsync<FSharpList<xfileMaybeUntranslatable>> Invoke(Unit unitVar)
        {
            // Element returns only the first "files" child, so any later "files" sections are
            // ignored.
            XElement xElement = root.Element(XName.Get("files"));
            // A document without a "files" section is not an error: the async simply yields an
            // empty list.
            if (xElement == null)
            {
                FSharpList<xfileMaybeUntranslatable> empty = FSharpList<xfileMaybeUntranslatable>.Empty;
                return AsyncPrimitives.MakeAsync<FSharpList<xfileMaybeUntranslatable>>(new ReturnFileListValue(empty));
            }

            // The children are copied into an F# list so the task list has a fixed length and
            // stays in document order.
            FSharpList<XElement> fileElements = SeqModule.ToList<XElement>(xElement.Elements(XName.Get("file")));
            FSharpFunc<XElement, FSharpAsync<xfileMaybeUntranslatable>> parseFile = new ParseFileElement(pathOfDiskId, PathResolver, uid);
            FSharpList<FSharpAsync<xfileMaybeUntranslatable>> tasks = ListModule.Map<XElement, FSharpAsync<xfileMaybeUntranslatable>>(parseFile, fileElements);
            // Nothing runs yet. The combined request starts only when the async returned below is
            // itself run, inside BindAsyncContinuation.
            FSharpAsync<FSharpList<xfileMaybeUntranslatable>> request = Misc.execTasks<xfileMaybeUntranslatable>(tasks);
            FSharpFunc<FSharpList<xfileMaybeUntranslatable>, FSharpAsync<FSharpList<xfileMaybeUntranslatable>>> continuation = ReturnFileList.Instance;
            return AsyncPrimitives.MakeAsync<FSharpList<xfileMaybeUntranslatable>>(new BindAsyncContinuation(request, continuation));
        }
    }

    /// <summary>
    /// Per-item action that records the data of a translatable file in the shared dictionary.
    /// </summary>
    [Serializable]
    internal sealed class StoreFileData : FSharpFunc<xfileMaybeUntranslatable, Unit>
    {
        public Dictionary<ContentKind, ct_data> lDataOfCt;

        internal StoreFileData(Dictionary<ContentKind, ct_data> lDataOfCt)
        {
            this.lDataOfCt = lDataOfCt;
        }

        /// <summary>
        /// Untranslatable items are skipped silently. For the others, the indexer set replaces any
        /// entry already stored under an equal key, so the last duplicate wins. Returning null is
        /// how F# unit is represented.
        /// </summary>
        public override Unit Invoke(xfileMaybeUntranslatable xfim)
        {
            if (!(xfim is xfileMaybeUntranslatable.XfimUntranslatable))
            {
                xfileMaybeUntranslatable.XfimTranslatable translatable = (xfileMaybeUntranslatable.XfimTranslatable)xfim;
                xFile file = translatable.item1;
                file_data data = translatable.item2;
                lDataOfCt[ContentKind.NewXctFile(file)] = ct_data.NewCd_file(data);
            }
            return null;
        }
    }

    /// <summary>
    /// Records one (url, data) pair under a URL key; a repeated URL overwrites the earlier data.
    /// </summary>
    [Serializable]
    internal sealed class StoreUrlData : FSharpFunc<Tuple<string, Tabbles_decl.url_data>, Unit>
    {
        public Dictionary<ContentKind, ct_data> lDataOfCt;

        internal StoreUrlData(Dictionary<ContentKind, ct_data> lDataOfCt)
        {
            this.lDataOfCt = lDataOfCt;
        }

        public override Unit Invoke(Tuple<string, Tabbles_decl.url_data> tupledArg)
        {
            string url = tupledArg.Item1;
            Tabbles_decl.url_data data = tupledArg.Item2;
            lDataOfCt[ContentKind.NewXctUrl(url)] = ct_data.NewCd_url(data);
            return null;
        }
    }

    /// <summary>
    /// Records one (name, data) pair under a generic key; as with URLs, a repeated name keeps only
    /// the last data.
    /// </summary>
    [Serializable]
    internal sealed class StoreGenData : FSharpFunc<Tuple<string, gen_data>, Unit>
    {
        public Dictionary<ContentKind, ct_data> lDataOfCt;

        internal StoreGenData(Dictionary<ContentKind, ct_data> lDataOfCt)
        {
            this.lDataOfCt = lDataOfCt;
        }

        public override Unit Invoke(Tuple<string, gen_data> tupledArg)
        {
            string name = tupledArg.Item1;
            gen_data data = tupledArg.Item2;
            lDataOfCt[ContentKind.NewXctGen(name)] = ct_data.NewCd_gen(data);
            return null;
        }
    }

    /// <summary>
    /// Async body that completes at once with the captured AddEntry, without any further work.
    /// </summary>
    [Serializable]
    internal sealed class AsyncAddValue : FSharpFunc<AsyncActivation<AddEntry>, AsyncReturn>
    {
        public AddEntry value;

        internal AsyncAddValue(AddEntry value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<AddEntry> ctxt)
        {
            return AsyncActivation<AddEntry>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Async body that succeeds immediately with a fixed list; LoadAddFilesAsync uses it for the
    /// empty result.
    /// </summary>
    [Serializable]
    internal sealed class ReturnXctList : FSharpFunc<AsyncActivation<FSharpList<ContentKind>>, AsyncReturn>
    {
        public FSharpList<ContentKind> value;

        internal ReturnXctList(FSharpList<ContentKind> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpList<ContentKind>> ctxt)
        {
            return AsyncActivation<FSharpList<ContentKind>>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Async body that succeeds immediately with one already parsed ContentKind.
    /// </summary>
    [Serializable]
    internal sealed class ReturnXct : FSharpFunc<AsyncActivation<ContentKind>, AsyncReturn>
    {
        public ContentKind value;

        internal ReturnXct(ContentKind value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<ContentKind> ctxt)
        {
            return AsyncActivation<ContentKind>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Parses one "file" element of the "add_files" section into a file ContentKind. It runs only
    /// when the delayed async created by ParseFileEntryAsync is started.
    /// </summary>
    [Serializable]
    internal sealed class ParseFileEntry : FSharpFunc<Unit, FSharpAsync<ContentKind>>
    {
        public FSharpFunc<string, string> PathResolver;
        public XElement Element2;

        internal ParseFileEntry(FSharpFunc<string, string> un, XElement xelf)
        {
            this.PathResolver = un;
            this.Element2 = xelf;
        }

        public override FSharpAsync<ContentKind> Invoke(Unit unitVar)
        {
            // A missing attribute makes Attribute return null and the .Value access throw.
            // bool.Parse accepts "true" or "false" in any letter case and throws FormatException
            // for anything else.
            bool isDir = bool.Parse(Element2.Attribute(XName.Get("f_is_dir")).Value);
            string storedPath = PathResolver.Invoke(Element2.Attribute(XName.Get("f_path")).Value);
            // The placeholders are replaced after PathResolver runs, in this order. For example,
            // "{DOCS_DIR}\a.txt" survives the first Replace and then becomes g_tabbles_docs_dir
            // followed by "\a.txt".
            string withPics = storedPath.Replace("{PICS_DIR}", Misc.g_tabbles_img_dir);
            string withDocs = withPics.Replace("{DOCS_DIR}", Misc.g_tabbles_docs_dir);
            string path = withDocs.Replace("{TABBLES_ROOT_DIR}", Misc.g_tabbles_root_dir_common);
            // The machine name goes through the same resolver as the path, but it gets no
            // placeholder substitution.
            string machineName = PathResolver.Invoke(Element2.Attribute(XName.Get("f_machineName")).Value);
            // f_org must be an integer string; int.Parse throws on anything else, including an
            // empty value.
            int origin = int.Parse(Element2.Attribute(XName.Get("f_org")).Value);
            ContentKind entry = ContentKind.NewXctFile(new xFile(path, isDir, machineName, origin));
            return AsyncPrimitives.MakeAsync<ContentKind>(new ReturnXct(entry));
        }
    }

    /// <summary>
    /// Wraps ParseFileEntry in the default async builder's Delay. Attribute parsing, and any
    /// exception it raises, therefore happens when execTasks runs the async, not while the task
    /// list is being built.
    /// </summary>
    [Serializable]
    internal sealed class ParseFileEntryAsync : FSharpFunc<XElement, FSharpAsync<ContentKind>>
    {
        public FSharpFunc<string, string> PathResolver;

        internal ParseFileEntryAsync(FSharpFunc<string, string> un)
        {
            this.PathResolver = un;
        }

        public override FSharpAsync<ContentKind> Invoke(XElement xelf)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<ContentKind>(new ParseFileEntry(PathResolver, xelf));
        }
    }

    /// <summary>
    /// Async body that succeeds immediately with the list it was built with.
    /// </summary>
    [Serializable]
    internal sealed class ReturnXctItems : FSharpFunc<AsyncActivation<FSharpList<ContentKind>>, AsyncReturn>
    {
        public FSharpList<ContentKind> Items;

        internal ReturnXctItems(FSharpList<ContentKind> ll)
        {
            this.Items = ll;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpList<ContentKind>> ctxt)
        {
            return AsyncActivation<FSharpList<ContentKind>>.Success(ctxt, Items);
        }
    }

    /// <summary>
    /// Stateless binder that rewraps the finished list as an async; because it holds no state, one
    /// shared Instance serves every call.
    /// </summary>
    [Serializable]
    internal sealed class ReturnListAsync : FSharpFunc<FSharpList<ContentKind>, FSharpAsync<FSharpList<ContentKind>>>
    {
        internal static readonly ReturnListAsync Instance = new ReturnListAsync();

        internal ReturnListAsync()
        {
        }

        public override FSharpAsync<FSharpList<ContentKind>> Invoke(FSharpList<ContentKind> ll)
        {
            return AsyncPrimitives.MakeAsync<FSharpList<ContentKind>>(new ReturnXctItems(ll));
        }
    }

    /// <summary>
    /// Same Bind wrapper as BindAsyncContinuation, but typed for ContentKind lists;
    /// LoadAddFilesAsync uses it to pass the task results to ReturnListAsync.
    /// </summary>
    [Serializable]
    internal sealed class BindXctList : FSharpFunc<AsyncActivation<FSharpList<ContentKind>>, AsyncReturn>
    {
        public FSharpAsync<FSharpList<ContentKind>> computation;
        public FSharpFunc<FSharpList<ContentKind>, FSharpAsync<FSharpList<ContentKind>>> binder;

        internal BindXctList(FSharpAsync<FSharpList<ContentKind>> computation, FSharpFunc<FSharpList<ContentKind>, FSharpAsync<FSharpList<ContentKind>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpList<ContentKind>> ctxt)
        {
            return AsyncPrimitives.Bind<FSharpList<ContentKind>, FSharpList<ContentKind>>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Builds the async that parses the first "add_files" section of Root into file ContentKinds,
    /// one task per "file" child, keeping document order.
    /// </summary>
    [Serializable]
    internal sealed class LoadAddFilesAsync : FSharpFunc<Unit, FSharpAsync<FSharpList<ContentKind>>>
    {
        public FSharpFunc<string, string> PathResolver;
        public XElement Root;

        internal LoadAddFilesAsync(FSharpFunc<string, string> un, XElement t)
        {
            this.PathResolver = un;
            this.Root = t;
        }

        public override FSharpAsync<FSharpList<ContentKind>> Invoke(Unit unitVar)
        {
            // If there is no "add_files" section, the result is an empty list rather than an
            // error.
            XElement xelement = Root.Element(XName.Get("add_files"));
            if (xelement == null)
            {
                FSharpList<ContentKind> empty = FSharpList<ContentKind>.Empty;
                return AsyncPrimitives.MakeAsync<FSharpList<ContentKind>>(new ReturnXctList(empty));
            }

            IEnumerable<XElement> xelements = xelement.Elements(XName.Get("file"));
            FSharpFunc<XElement, FSharpAsync<ContentKind>> fSharpFunc = new ParseFileEntryAsync(PathResolver);
            FSharpList<FSharpAsync<ContentKind>> tasks = ListModule.Map<XElement, FSharpAsync<ContentKind>>(fSharpFunc, SeqModule.ToList<XElement>(xelements));
            FSharpAsync<FSharpList<ContentKind>> request = Misc.execTasks<ContentKind>(tasks);
            FSharpFunc<FSharpList<ContentKind>, FSharpAsync<FSharpList<ContentKind>>> continuation = ReturnListAsync.Instance;
            return AsyncPrimitives.MakeAsync<FSharpList<ContentKind>>(new BindXctList(request, continuation));
        }
    }

    /// <summary>
    /// Maps a "url" element to a URL ContentKind using its "path" attribute passed through
    /// PathResolver. Unlike file entries, it runs synchronously and does no placeholder
    /// replacement.
    /// </summary>
    [Serializable]
    internal sealed class ParseUrlEntry : FSharpFunc<XElement, ContentKind>
    {
        public FSharpFunc<string, string> PathResolver;

        internal ParseUrlEntry(FSharpFunc<string, string> un)
        {
            this.PathResolver = un;
        }

        public override ContentKind Invoke(XElement xelf)
        {
            return ContentKind.NewXctUrl(PathResolver.Invoke(xelf.Attribute(XName.Get("path")).Value));
        }
    }

    /// <summary>
    /// Async body that succeeds immediately with the appended file-and-URL list.
    /// </summary>
    [Serializable]
    internal sealed class ReturnXctValues : FSharpFunc<AsyncActivation<FSharpList<ContentKind>>, AsyncReturn>
    {
        public FSharpList<ContentKind> value;

        internal ReturnXctValues(FSharpList<ContentKind> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpList<ContentKind>> ctxt)
        {
            return AsyncActivation<FSharpList<ContentKind>>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Binder that takes an already parsed file list and yields that list followed by the URLs from
    /// the first "add_urls" section of Root.
    /// </summary>
    [Serializable]
    internal sealed class AppendUrlsAsync : FSharpFunc<FSharpList<ContentKind>, FSharpAsync<FSharpList<ContentKind>>>
    {
        public FSharpFunc<string, string> PathResolver;
        public XElement Root;

        internal AppendUrlsAsync(FSharpFunc<string, string> un, XElement t)
        {
            this.PathResolver = un;
            this.Root = t;
        }

        public override FSharpAsync<FSharpList<ContentKind>> Invoke(FSharpList<ContentKind> files)
        {
            XElement xelement2 = Root.Element(XName.Get("add_urls"));

            FSharpList<ContentKind> value2;
            // A missing "add_urls" section adds nothing, so the incoming files come back as they
            // are.
            if (xelement2 == null)
            {
                value2 = FSharpList<ContentKind>.Empty;
            }
            else
            {
                FSharpFunc<XElement, ContentKind> mapping = new ParseUrlEntry(PathResolver);
                IEnumerable<XElement> enumerable = xelement2.Elements(XName.Get("url"));
                FSharpList<XElement> source = SeqModule.ToList<XElement>(enumerable);
                value2 = ListModule.Map<XElement, ContentKind>(mapping, source);
            }

            FSharpList<ContentKind> addons = value2;
            // Files stay in front. For example, files [f1, f2] with URL entries [u1] give [f1, f2,
            // u1]; no duplicates are removed.
            FSharpList<ContentKind> value3 = Operators.op_Append<ContentKind>(files, addons);
            return AsyncPrimitives.MakeAsync<FSharpList<ContentKind>>(new ReturnXctValues(value3));
        }
    }

    [Serializable]
    internal sealed partial class BindXctListAsync : FSharpFunc<AsyncActivation<FSharpList<ContentKind>>, AsyncReturn>
    {
        /// <summary>
        /// Holds a ContentKind-list computation and the binder to apply to its result, the same
        /// pair that the Bind wrappers above keep.
        /// </summary>
        public FSharpAsync<FSharpList<ContentKind>> computation;
        public FSharpFunc<FSharpList<ContentKind>, FSharpAsync<FSharpList<ContentKind>>> binder;

        internal BindXctListAsync(FSharpAsync<FSharpList<ContentKind>> computation, FSharpFunc<FSharpList<ContentKind>, FSharpAsync<FSharpList<ContentKind>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
    }
}

/*
 * Writes the search settings onto a configuration XML root element as a chain of F# async steps,
 * with one closure class per attribute. The steps run in order: use_xml_cache, search_in_comments,
 * search_in_file_paths, search_in_tag_names, search_in_file_content, then AdvancedSearchWriter.
 * Before passing control on, each step removes any existing copy of the attribute that the next
 * step will add, because XElement.Add throws InvalidOperationException on a duplicate attribute
 * name. A Bind pair links each step to the next: a Zero async whose continuation returns the
 * Delay-wrapped next step. The user data option, document and root are shared by reference along
 * the whole chain.
 */
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Xml.Linq;
using static Tabbles_decl;

public static partial class configFile
{
    [Serializable]
    internal sealed partial class AddSearchFileContentSetting : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Last attribute step: writes the file-content flag, clears show_advanced_search_options,
        /// then chains into AdvancedSearchWriter with the same user data, document and root.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            XAttribute content3 = new XAttribute(XName.Get("search_in_file_content"), configFile.gSearchInFileContent);
            root.Add(content3);
            // Removed here so the writer that runs next finds no leftover copy of this attribute
            // from a previously saved file.
            XAttribute xAttribute3 = root.Attribute(XName.Get("show_advanced_search_options"));
            if (xAttribute3 != null)
            {
                xAttribute3.Remove();
            }
            // Zero completes at once with unit and only marks the point where the next step is
            // bound in.
            FSharpAsync<Unit> removal = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            // Delay keeps AdvancedSearchWriter from running while the chain is being built; its
            // Invoke runs only when this async is itself run.
            FSharpAsync<Unit> next = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new AdvancedSearchWriter(UserData, doc, root));
            FSharpFunc<Unit, FSharpAsync<Unit>> rest = new AsyncThunkFive(next);
            // The activation function runs removal and then rest, so the returned async finishes
            // only when every later step has finished.
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindFive(removal, rest));
        }
    }

    /// <summary>
    /// Bind continuation that ignores its unit argument and hands back the async it was built with,
    /// so the next step starts after the preceding Zero.
    /// </summary>
    [Serializable]
    internal sealed class ReturnFirstComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation2;

        internal ReturnFirstComputation(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Activation function behind MakeAsync: binds computation1 to part2 in the caller's context,
    /// so part2 runs only once computation1 completes.
    /// </summary>
    [Serializable]
    internal sealed class BindAfterSearchFileContent : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal BindAfterSearchFileContent(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    [Serializable]
    internal sealed class AddSearchTagNamesSetting : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// The user data, document and root are passed unchanged to the next step; only root is
        /// modified here.
        /// </summary>
        public FSharpOption<userData> UserData;
        public XDocument doc;
        public XElement root;

        internal AddSearchTagNamesSetting(FSharpOption<userData> ud, XDocument doc, XElement root)
        {
            this.UserData = ud;
            this.doc = doc;
            this.root = root;
        }

        /// <summary>
        /// Writes the tag-name flag, then clears search_in_file_content so that
        /// AddSearchFileContentSetting can add it without a duplicate-name exception.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            XAttribute content = new XAttribute(XName.Get("search_in_tag_names"), configFile.gSearchInTagNames);
            // Add throws if search_in_tag_names is still on root, so the previous step must
            // already have removed it.
            root.Add(content);
            XAttribute xAttribute = root.Attribute(XName.Get("search_in_file_content"));
            if (xAttribute != null)
            {
                xAttribute.Remove();
            }
            FSharpAsync<Unit> removal = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            // Passes the same three references on, so the next step edits this same root element.
            FSharpAsync<Unit> next = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new AddSearchFileContentSetting(UserData, doc, root));
            FSharpFunc<Unit, FSharpAsync<Unit>> rest = new ReturnFirstComputation(next);
            // The whole remainder of the chain runs inside this async; the settings added after
            // this one appear only when the caller runs it.
            return AsyncPrimitives.MakeAsync<Unit>(new BindAfterSearchFileContent(removal, rest));
        }
    }

    /// <summary>
    /// Continuation between the tag-name step and the file-paths step; it returns the stored
    /// delayed step unchanged.
    /// </summary>
    [Serializable]
    internal sealed class ReturnSecondComputation2 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation2;

        internal ReturnSecondComputation2(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Binds the Zero async built in AddSearchFilePathsSetting to the continuation that starts
    /// AddSearchTagNamesSetting.
    /// </summary>
    [Serializable]
    internal sealed class BindAfterTagNames : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal BindAfterTagNames(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    [Serializable]
    internal sealed class AddSearchFilePathsSetting : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpOption<userData> UserData;
        public XDocument doc;
        public XElement root;

        internal AddSearchFilePathsSetting(FSharpOption<userData> ud, XDocument doc, XElement root)
        {
            this.UserData = ud;
            this.doc = doc;
            this.root = root;
        }

        /// <summary>
        /// Writes the file-paths flag and clears search_in_tag_names before the tag-name step adds
        /// it.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // XAttribute turns a bool into the lowercase text true or false, so the saved value
            // reads back with XmlConvert-style parsing.
            XAttribute content2 = new XAttribute(XName.Get("search_in_file_paths"), configFile.gSearchInFilePaths);
            root.Add(content2);
            XAttribute xAttribute2 = root.Attribute(XName.Get("search_in_tag_names"));
            if (xAttribute2 != null)
            {
                xAttribute2.Remove();
            }
            FSharpAsync<Unit> removal = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            FSharpAsync<Unit> next = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new AddSearchTagNamesSetting(UserData, doc, root));
            FSharpFunc<Unit, FSharpAsync<Unit>> rest = new ReturnSecondComputation2(next);
            return AsyncPrimitives.MakeAsync<Unit>(new BindAfterTagNames(removal, rest));
        }
    }

    /// <summary>
    /// Continuation between the file-paths step and the comments step; it only returns the async it
    /// holds.
    /// </summary>
    [Serializable]
    internal sealed class ReturnAfterFilePaths : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation2;

        internal ReturnAfterFilePaths(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Binds the Zero async built in AddSearchCommentsSetting to the continuation that starts
    /// AddSearchFilePathsSetting.
    /// </summary>
    [Serializable]
    internal sealed class BindAfterFilePaths : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal BindAfterFilePaths(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    [Serializable]
    internal sealed class AddSearchCommentsSetting : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpOption<userData> UserData;
        public XDocument doc;
        public XElement root;

        internal AddSearchCommentsSetting(FSharpOption<userData> ud, XDocument doc, XElement root)
        {
            this.UserData = ud;
            this.doc = doc;
            this.root = root;
        }

        /// <summary>
        /// Writes the comments flag and clears search_in_file_paths, keeping the one-ahead removal
        /// pattern of the chain.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            XAttribute content = new XAttribute(XName.Get("search_in_comments"), configFile.gSearchInComments);
            root.Add(content);
            XAttribute xAttribute = root.Attribute(XName.Get("search_in_file_paths"));
            if (xAttribute != null)
            {
                xAttribute.Remove();
            }
            FSharpAsync<Unit> removal = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            FSharpAsync<Unit> next = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new AddSearchFilePathsSetting(UserData, doc, root));
            FSharpFunc<Unit, FSharpAsync<Unit>> rest = new ReturnAfterFilePaths(next);
            return AsyncPrimitives.MakeAsync<Unit>(new BindAfterFilePaths(removal, rest));
        }
    }

    /// <summary>
    /// Continuation between the comments step and the use_xml_cache step; it only returns the async
    /// it holds.
    /// </summary>
    [Serializable]
    internal sealed class ReturnAfterComments : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation2;

        internal ReturnAfterComments(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Binds the Zero async built in AddUseXmlCacheSetting to the continuation that starts
    /// AddSearchCommentsSetting.
    /// </summary>
    [Serializable]
    internal sealed class BindAfterComments : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal BindAfterComments(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    [Serializable]
    internal sealed class AddUseXmlCacheSetting : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpOption<userData> UserData;
        public XDocument doc;
        public XElement root;

        internal AddUseXmlCacheSetting(FSharpOption<userData> ud, XDocument doc, XElement root)
        {
            this.UserData = ud;
            this.doc = doc;
            this.root = root;
        }

        /// <summary>
        /// First attribute step of this chain: the value is derived from user data instead of a
        /// global, and search_in_comments is cleared before the comments step adds it.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            XName xName = XName.Get("use_xml_cache");
            // None is represented as null in FSharpOption, so a missing option gives false. With
            // Some but a null udSharedDataFolder the result is also false. Only Some with a
            // non-null udSharedDataFolder gives true.
            bool useXmlCache = UserData != null && UserData.Value.udSharedDataFolder != null;
            XAttribute content = new XAttribute(xName, useXmlCache);
            // Add throws if use_xml_cache is already on root, so any earlier copy has to be gone
            // before this step runs.
            root.Add(content);
            XAttribute xAttribute = root.Attribute(XName.Get("search_in_comments"));
            if (xAttribute != null)
            {
                xAttribute.Remove();
            }
            FSharpAsync<Unit> removal = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            FSharpAsync<Unit> next = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new AddSearchCommentsSetting(UserData, doc, root));
            FSharpFunc<Unit, FSharpAsync<Unit>> rest = new ReturnAfterComments(next);
            return AsyncPrimitives.MakeAsync<Unit>(new BindAfterComments(removal, rest));
        }
    }

    /// <summary>
    /// Continuation placed after the use_xml_cache step; it returns its stored async without
    /// touching the XML.
    /// </summary>
    [Serializable]
    internal sealed class ReturnAfterXmlCache : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation2;

        internal ReturnAfterXmlCache(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Same bind shape as the other steps: it runs computation1, then part2, in the given context.
    /// </summary>
    [Serializable]
    internal sealed class BindAfterXmlCache : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal BindAfterXmlCache(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    [Serializable]
    internal sealed partial class RemoveUseXmlCacheSetting : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Holds the same three references that each step in this chain passes to the next.
        /// </summary>
        public FSharpOption<userData> UserData;
        public XDocument doc;
        public XElement root;

        internal RemoveUseXmlCacheSetting(FSharpOption<userData> ud, XDocument doc, XElement root)
        {
            this.UserData = ud;
            this.doc = doc;
            this.root = root;
        }
    }
}

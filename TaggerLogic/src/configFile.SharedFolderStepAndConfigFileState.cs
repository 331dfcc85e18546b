/*
 * Builds an asynchronous chain that loads the config XML document and rewrites two attributes on
 * its "config" root element, and defines ConfigFileState, a two-case value for whether the config
 * file exists. LoadConfigDocumentAsync reads the file, falling back to an empty document and
 * creating the root element when needed, and strips xml_shared_data_folder.
 * WriteSharedDataFolderAsync then writes that attribute again from the user data.
 * RemoveUseXmlCacheSetting strips use_xml_cache before a further step built with the same user
 * data, document and root. The steps pass the XDocument and root along in constructor fields, and
 * each one follows the last through an async Bind over a Delay, so the edits happen in this order
 * and only when the computation runs.
 */
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Linq;
using static Tabbles_decl;

public static partial class configFile
{
    internal sealed partial class RemoveUseXmlCacheSetting : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Third step of the chain: removes any existing use_xml_cache attribute from the shared
        /// root, then continues into a delayed AddUseXmlCacheSetting built from the same user data,
        /// document and root.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            XAttribute a = root.Attribute(XName.Get("use_xml_cache"));
            FSharpAsync<Unit> b;
            // Both branches produce the same empty async step. The removal happens at once inside
            // Invoke, not inside the async that is returned.
            if (a != null)
            {
                a.Remove();
                b = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            else
            {
                b = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            // Delay defers building and running the next step until this computation reaches it,
            // so that step sees a root without use_xml_cache.
            FSharpAsync<Unit> c = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new AddUseXmlCacheSetting(UserData, doc, root));
            FSharpFunc<Unit, FSharpAsync<Unit>> d = new ReturnAfterXmlCache(c);
            // The empty step b and the wrapper d around the delayed step c go to
            // BindAfterXmlCache, and MakeAsync turns that into the returned computation.
            return AsyncPrimitives.MakeAsync<Unit>(new BindAfterXmlCache(b, d));
        }
    }

    /// <summary>
    /// Function object that ignores its unit argument and returns the async it was built with. It
    /// serves as the continuation of a bind, so the already-delayed next step runs after the first
    /// computation.
    /// </summary>
    [Serializable]
    internal sealed class ConstantAsyncFunc : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal ConstantAsyncFunc(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Async body that binds computation1 to part2. AsyncPrimitives.Bind runs computation1 under
    /// the given activation; when it completes, it passes the unit result to part2 and runs the
    /// async that part2 returns.
    /// </summary>
    [Serializable]
    internal sealed class BindAsyncStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal BindAsyncStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Second step of the chain: writes the user's shared data folder into the root, then continues
    /// into RemoveUseXmlCacheSetting.
    /// </summary>
    [Serializable]
    internal sealed class WriteSharedDataFolderAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// F# option; null stands for None, meaning no user data is available.
        /// </summary>
        public FSharpOption<userData> ud;

        public XDocument doc;

        public XElement root;

        [DebuggerNonUserCode]
        internal WriteSharedDataFolderAsync(FSharpOption<userData> ud, XDocument doc, XElement root)
        {
            this.ud = ud;
            this.doc = doc;
            this.root = root;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The attribute is added only when both the user data and its udSharedDataFolder are
            // present. Otherwise the root stays without it, since the previous step already
            // removed any old value.
            if (ud != null)
            {
                FSharpOption<string> sharedDataFolder = ud.Value.udSharedDataFolder;
                if (sharedDataFolder != null)
                {
                    // XElement.Add throws InvalidOperationException for an attribute name already
                    // on the element. LoadConfigDocumentAsync removed any earlier
                    // xml_shared_data_folder, so this is the only one.
                    root.Add(new XAttribute(XName.Get("xml_shared_data_folder"), sharedDataFolder.Value));
                }
            }

            FSharpAsync<Unit> a = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            FSharpAsync<Unit> h = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new RemoveUseXmlCacheSetting(ud, doc, root));
            FSharpFunc<Unit, FSharpAsync<Unit>> i = new ConstantAsyncFunc(h);
            // Binding an empty step to the delayed next step makes RemoveUseXmlCacheSetting run
            // only after this step's edit has been made.
            return AsyncPrimitives.MakeAsync<Unit>(new BindAsyncStep(a, i));
        }
    }

    /// <summary>
    /// Returns the stored computation whatever the unit argument; LoadConfigDocumentAsync uses it
    /// as the continuation that yields the delayed WriteSharedDataFolderAsync.
    /// </summary>
    [Serializable]
    internal sealed class AsyncResultHolder : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal AsyncResultHolder(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Bind step used by LoadConfigDocumentAsync: computation1 completes first, then part2 supplies
    /// the computation that runs next.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal AsyncBindStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// First step of the chain: obtains the config document and its root, clears
    /// xml_shared_data_folder and continues into WriteSharedDataFolderAsync with the user data.
    /// </summary>
    [Serializable]
    internal sealed class LoadConfigDocumentAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpOption<userData> ud;

        [DebuggerNonUserCode]
        internal LoadConfigDocumentAsync(FSharpOption<userData> ud)
        {
            this.ud = ud;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            XDocument doc;
            try
            {
                // fname_with_path comes from the enclosing configFile class. Only malformed XML
                // and a missing file are caught here, so other exceptions, such as
                // DirectoryNotFoundException or UnauthorizedAccessException, propagate out of
                // Invoke.
                doc = XDocument.Load(fname_with_path);
            }
            catch (XmlException ex2)
            {
                myLog.logPrint("config file save error. Creating blank file. Error detail: " + ex2.Message, null, false);
                // The fallback document holds only an XML declaration and no element, so the check
                // below creates the config element in this case.
                doc = new XDocument(new XDeclaration("1.0", "utf-8", "yes"));
            }
            catch (FileNotFoundException ex3)
            {
                myLog.logPrint("config file save error. Creating blank file. Error detail: " + ex3.Message, null, false);
                doc = new XDocument(new XDeclaration("1.0", "utf-8", "yes"));
            }

            XElement root2 = doc.Element(XName.Get("config"));
            XElement root;
            // A document with no top-level config element, including the blank fallback, gets an
            // empty one added, and that element becomes the root for every later step.
            if (root2 == null)
            {
                myLog.logPrint("config file does not contain outer element (\"config\"). Adding an empty \"config\" element.", null, false);
                XElement xelement = new XElement(XName.Get("config"));
                doc.Add(xelement);
                root = xelement;
            }
            else
            {
                root = root2;
            }

            // Clears any stored shared data folder so that WriteSharedDataFolderAsync can write
            // the current value, or leave it absent when the user data has none.
            XAttribute a = root.Attribute(XName.Get("xml_shared_data_folder"));
            FSharpAsync<Unit> b;
            if (a != null)
            {
                a.Remove();
                b = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            else
            {
                b = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            // The empty step b is bound to a holder that returns the delayed
            // WriteSharedDataFolderAsync. That step receives this document and root, so every
            // later step edits the same tree.
            return AsyncPrimitives.MakeAsync<Unit>(
                new AsyncBindStep(b,
                    new AsyncResultHolder(ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new WriteSharedDataFolderAsync(ud, doc, root)))));
        }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract partial class ConfigFileState : IEquatable<ConfigFileState>, System.Collections.IStructuralEquatable
    {
        /// <summary>
        /// Case for a missing config file. It carries no data and is normally reached through the
        /// shared instance in _unique_Lvv_file_non_esiste.
        /// </summary>
        [Serializable]
        [DebuggerTypeProxy(typeof(FileMissingDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        internal class _Lvv_file_non_esiste : ConfigFileState
        {
            [DebuggerNonUserCode]
            internal _Lvv_file_non_esiste()
            {
            }
        }

        /// <summary>
        /// Case for a present config file. It carries an optional object payload, which Equals and
        /// GetHashCode compare structurally.
        /// </summary>
        [Serializable]
        [DebuggerTypeProxy(typeof(FilePresentCase))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class Lvv_file_presente : ConfigFileState
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly FSharpOption<object> item;

            [DebuggerNonUserCode]
            internal Lvv_file_presente(FSharpOption<object> item)
            {
                this.item = item;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            public FSharpOption<object> Item => item;
        }

        /// <summary>
        /// Debugger view for the missing-file case; it holds the instance being displayed.
        /// </summary>
        internal class FileMissingDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal _Lvv_file_non_esiste _obj;

            [DebuggerNonUserCode]
            public FileMissingDebugView(_Lvv_file_non_esiste obj)
            {
                _obj = obj;
            }
        }

        internal partial class FilePresentCase
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Lvv_file_presente _obj;

            [DebuggerNonUserCode]
            public FilePresentCase(Lvv_file_presente obj)
            {
                _obj = obj;
            }
        }

        /// <summary>
        /// Single shared instance for the no-data case, returned by Lvv_file_non_esiste, so those
        /// values are all the same object.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly ConfigFileState _unique_Lvv_file_non_esiste = new _Lvv_file_non_esiste();

        [DebuggerNonUserCode]
        internal ConfigFileState()
        {
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static ConfigFileState Lvv_file_non_esiste
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            get
            {
                return _unique_Lvv_file_non_esiste;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsLvv_file_non_esiste
        {
            [DebuggerNonUserCode]
            get
            {
                return this is _Lvv_file_non_esiste;
            }
        }

        /// <summary>
        /// Creates a new present-file case on each call. Two values with equal items compare equal
        /// even though they are different objects.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        public static ConfigFileState NewLvv_file_presente(FSharpOption<object> item)
        {
            return new Lvv_file_presente(item);
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsLvv_file_presente
        {
            [DebuggerNonUserCode]
            get { return this is Lvv_file_presente; }
        }


        /// <summary>
        /// 0 for a missing file and 1 for a present one, matching the union case indices in the
        /// CompilationMapping attributes.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int Tag =>
            this is Lvv_file_presente
                ? 1
                : 0;

        /// <summary>
        /// Debugger text is the value rendered with F#'s %A structured formatting.
        /// </summary>
        [SpecialName]
        [DebuggerNonUserCode]
        internal object __DebugDisplay()
        {
            return ExtraTopLevelOperators.PrintFormatToString(
                new PrintfFormat<FSharpFunc<ConfigFileState, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString(
                new PrintfFormat<FSharpFunc<ConfigFileState, string>, Unit, string, string, ConfigFileState>("%+A")).Invoke(this);
        }

        /// <summary>
        /// A missing-file value hashes to 0. A present-file value mixes its item hash with tag 1.
        /// Example: (1&lt;&lt;6)+(1&gt;&gt;2) = 64, so an item hashing to 10 gives -1640531527 + 74
        /// = -1640531453.
        /// </summary>
        public int GetHashCode(System.Collections.IEqualityComparer comp)
        {
            if (this != null)
            {
                int num = 0;
                if (this is Lvv_file_presente)
                {
                    Lvv_file_presente obj = (Lvv_file_presente)this;
                    num = 1;
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp,
                                             obj.item) + ((num << 6) + (num >> 2)));
                    return num;
                }
                else
                {
                    // Reached only for the missing-file case, where the test below falls through
                    // to 0.
                    ConfigFileState obj2 = this;
                    int result;
                    if (obj2 is Lvv_file_presente)
                    {
                        result = 1;
                    }
                    else
                    {
                        result = 0;
                    }

                    return result;
                }
            }

            return 0;
        }

        /// <summary>
        /// Delegates to the comparer overload, passing F#'s generic equality comparer.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Values are equal when both are ConfigFileState with the same case and, for present-file,
        /// items that are equal under comp. An obj that is not a ConfigFileState gives false.
        /// </summary>
        public bool Equals(object obj, System.Collections.IEqualityComparer comp)
        {
            if (this != null)
            {
                ConfigFileState other = obj as ConfigFileState;
                if (other != null)
                {
                    int num = this is Lvv_file_presente ? 1 : 0;
                    int num3 = other is Lvv_file_presente ? 1 : 0;
                    if (num == num3)
                    {
                        if (this is Lvv_file_presente)
                        {
                            Lvv_file_presente obj4 = (Lvv_file_presente)this;
                            Lvv_file_presente obj5 = (Lvv_file_presente)other;
                            // comp decides item equality, so structural collections can supply
                            // their own rules.
                            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp,
                                obj4.item, obj5.item);
                        }

                        // Two missing-file values carry no data, so matching tags are enough.
                        return true;
                    }

                    return false;
                }

                return false;
            }

            return obj == null;
        }

        /// <summary>
        /// Same case-then-item test as the comparer overload, but items are compared with F#'s
        /// equivalence-relation generic equality instead of a supplied comparer. A null obj gives
        /// false.
        /// </summary>
        public bool Equals(ConfigFileState obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    int num = this is Lvv_file_presente ? 1 : 0;
                    int num3 = obj is Lvv_file_presente ? 1 : 0;
                    if (num == num3)
                    {
                        if (this is Lvv_file_presente)
                        {
                            Lvv_file_presente obj4 = (Lvv_file_presente)this;
                            Lvv_file_presente obj5 = (Lvv_file_presente)obj;
                            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(obj4.item, obj5.item);
                        }

                        return true;
                    }

                    return false;
                }

                return false;
            }

            return obj == null;
        }

        /// <summary>
        /// Null and objects that are not a ConfigFileState are unequal; all others go to the typed
        /// overload.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            ConfigFileState other = obj as ConfigFileState;
            if (other != null)
            {
                return Equals(other);
            }

            return false;
        }
    }
}

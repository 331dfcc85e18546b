/*
 * Builds the asynchronous pipeline that turns an XML export root into an xml_import_result.
 * ParseXmlAsyncWorker reads root attributes and categories, then binds a delayed favorite-folder
 * load to FavoriteFolderContinuation. That continuation binds a delayed tabble load to
 * CategoryImportState, which reads the remaining sections, imports each tabble in turn and then
 * runs a delayed folder step. Each stage stores what has been gathered so far in fields and passes
 * it on, so later stages get the same dictionaries, name transform and timestamp. The small
 * FSharpFunc classes are the bind, delay and return pieces joining the stages, plus an exception
 * mapper.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Media;
using System.Xml.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

public static partial class dbImportExport
{
  internal sealed partial class CategoryImportState : FSharpFunc<FSharpList<xml_tabble>, FSharpAsync<xml_import_result>>
  {
    /// <summary>
    /// Third stage: receives the loaded tabbles and builds the final result. The root sections are
    /// parsed at once when this runs. importTabbles then handles each tabble in sequence, and only
    /// after it finishes does the delayed FolderImportStep start. That order lets the tabble loop
    /// fill atomsByTabble before the folder step, which gets the same dictionary, begins.
    /// </summary>
    public override FSharpAsync<xml_import_result> Invoke(FSharpList<xml_tabble> xml_tabbles)
    {
      // An absent section becomes None (null in F# option form) rather than an error, so a file
      // without tabble_extension_folder still imports.
      XElement element = root.Element(XName.Get("tabble_extension_folder"));
      FSharpOption<ComboUsageRecord> extensionFolder;
      if (element == null)
      {
        extensionFolder = null;
      }
      else
      {
        extensionFolder = ReadComboUsageRecord(now, transition_catid_of_catname, element, null);
      }
      element = root.Element(XName.Get("tabble_used"));
      FSharpOption<UsageRecord> tabbleUsed;
      if (element == null)
      {
        tabbleUsed = null;
      }
      else
      {
        tabbleUsed = ReadUsageRecord(NameTransform, transition_catid_of_catname, element, null);
      }
      XAttribute attribute = root.Attribute(XName.Get("color_cat_box_up"));
      Color boxUpColor;
      if (attribute == null)
      {
        // When the attribute is missing a fixed fallback string is used; a value that is present
        // goes through ColorConverter, which throws if it is not a color format it recognizes.
        boxUpColor = (Color)ColorConverter.ConvertFromString("#80d2d2d2");
      }
      else
      {
        boxUpColor = (Color)ColorConverter.ConvertFromString(attribute.Value);
      }
      attribute = root.Attribute(XName.Get("color_cat_box_down"));
      Color boxDownColor;
      if (attribute == null)
      {
        boxDownColor = (Color)ColorConverter.ConvertFromString("#00d6d6d6");
      }
      else
      {
        boxDownColor = (Color)ColorConverter.ConvertFromString(attribute.Value);
      }
      attribute = root.Attribute(XName.Get("cat_font_size_title"));
      double titleFontSize;
      if (attribute == null)
      {
        titleFontSize = 72;
      }
      else
      {
        // Parsed with the invariant culture, so a value such as 72.5 reads the same on any locale;
        // 72 is used when the attribute is absent.
        titleFontSize = double.Parse(attribute.Value, NumberFormatInfo.InvariantInfo);
      }
      element = root.Element(XName.Get("tabble_url"));
      FSharpOption<UsageRecordWithParents> tabbleUrl;
      if (element == null)
      {
        tabbleUrl = null;
      }
      else
      {
        tabbleUrl = ReadUsageRecordWithParents(transition_catid_of_catname, element, null);
      }
      element = root.Element(XName.Get("extension_tabbles"));
      FSharpList<XElement> extensionElements;
      if (element == null)
      {
        extensionElements = FSharpList<XElement>.Empty;
      }
      else
      {
        // Only direct tabble_extension children are taken; a missing extension_tabbles element
        // gives an empty list and so no extensions.
        extensionElements = SeqModule.ToList(element.Elements(XName.Get("tabble_extension")));
      }
      // Each extension element is parsed to an option of a name and record pair; the list of
      // options is passed to Tabbles_decl.selsom, whose result is the list of pairs handed to the
      // folder step.
      FSharpFunc<XElement, FSharpOption<Tuple<string, ComboUsageRecord>>> parseExtension = new TabbleExtensionParser(transition_catid_of_catname);
      FSharpList<FSharpOption<Tuple<string, ComboUsageRecord>>> parsedExtensions = ListModule.Map(parseExtension, SeqModule.ToList(extensionElements));
      FSharpList<Tuple<string, ComboUsageRecord>> extensions = Tabbles_decl.selsom(parsedExtensions);
      element = root.Element(XName.Get("urls"));
      FSharpList<Tuple<string, Tabbles_decl.url_data>> urls;
      if (element == null)
      {
        urls = FSharpList<Tuple<string, Tabbles_decl.url_data>>.Empty;
      }
      else
      {
        // url and gen entries are parsed with the name transform chosen from the encrypted
        // attribute, the same one used for categories.
        FSharpFunc<XElement, Tuple<string, Tabbles_decl.url_data>> parseUrl = new UrlParser(NameTransform);
        urls = ListModule.Map(parseUrl, SeqModule.ToList(element.Elements(XName.Get("url"))));
      }
      element = root.Element(XName.Get("gens"));
      FSharpList<Tuple<string, gen_data>> gens;
      if (element == null)
      {
        gens = FSharpList<Tuple<string, gen_data>>.Empty;
      }
      else
      {
        FSharpFunc<XElement, Tuple<string, gen_data>> parseGen = new GenParser(NameTransform);
        gens = ListModule.Map(parseGen, SeqModule.ToList(element.Elements(XName.Get("gen"))));
      }
      // CategoryIndexer fills categoriesById from cat_cad_list by its int key; SeqModule.Iterate
      // runs right away, so the dictionary is complete before any async step below starts.
      Dictionary<int, category_data> categoriesById = new Dictionary<int, category_data>();
      FSharpFunc<Tuple<int, category_data>, Unit> indexCategory = new CategoryIndexer(categoriesById);
      SeqModule.Iterate(indexCategory, cat_cad_list);
      // One uid value is fetched here and given to both TabbleImporter and FolderImportStep.
      Tabbles_decl.userData uid = Misc.getUid();
      // Starts empty and is shared by TabbleImporter and FolderImportStep; it is the hand-off
      // between the two async phases.
      Dictionary<xTabble, atom_data> atomsByTabble = new Dictionary<xTabble, atom_data>();
      FSharpFunc<xml_tabble, FSharpAsync<Unit>> importTabble = new TabbleImporter(now, tabbleWs, uid, atomsByTabble);
      // For runs importTabble on each xml_tabble one after another; an empty list completes at
      // once.
      FSharpAsync<Unit> importTabbles = ExtraTopLevelOperators.DefaultAsyncBuilder.For(xml_tabbles, importTabble);
      FSharpFunc<Unit, FSharpAsync<xml_import_result>> folderStep = new FolderImportStep(pathOfDiskId, root, NameTransform, color_comp, color_generic, tabbleComp, tabbleFav, tabbleWs, xml_fav_folders, extensionFolder, tabbleUsed, tabbleUrl, extensions, urls, gens, categoriesById, uid, atomsByTabble);
      // The folder step is deferred twice, by Delay and by DelayedImport, and bound after
      // importTabbles, so none of it runs until every tabble is imported.
      FSharpAsync<xml_import_result> importFolders = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(folderStep);
      FSharpFunc<Unit, FSharpAsync<xml_import_result>> next = new DelayedImport(importFolders);
      FSharpFunc<AsyncActivation<xml_import_result>, AsyncReturn> bindNext = new BindNextStep(importTabbles, next);
      // MakeAsync wraps the bind as the returned Async value without starting it.
      return AsyncPrimitives.MakeAsync(bindNext);
    }
  }
  /// <summary>
  /// Bind step: runs the tabble-loading computation on the given activation context and passes the
  /// resulting list to the binder, here CategoryImportState.
  /// </summary>
  [Serializable]
  internal sealed class AsyncBindTabbles : FSharpFunc<AsyncActivation<xml_import_result>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<FSharpList<xml_tabble>> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<FSharpList<xml_tabble>, FSharpAsync<xml_import_result>> binder;
    [DebuggerNonUserCode]
    internal AsyncBindTabbles(FSharpAsync<FSharpList<xml_tabble>> computation, FSharpFunc<FSharpList<xml_tabble>, FSharpAsync<xml_import_result>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<xml_import_result> ctxt)
    {
      return AsyncPrimitives.Bind(ctxt, computation, binder);
    }
  }
  /// <summary>
  /// Second stage: holds everything ParseXmlAsyncWorker computed and, once favorite folders are
  /// loaded, chains the tabble load into CategoryImportState.
  /// </summary>
  [Serializable]
  internal sealed class FavoriteFolderContinuation : FSharpFunc<FSharpList<xml_favorite_folder>, FSharpAsync<xml_import_result>>
  {
    public Dictionary<string, string> pathOfDiskId;
    public XElement root;
    public bool ignoreFolderTabbles;
    public FSharpFunc<string, string> NameTransform;
    public DateTime now;
    public FSharpFunc<string, string> nome_unico_cat;
    public FSharpOption<int> color_comp;
    public FSharpOption<int> color_generic;
    public FSharpOption<string> tabbleComp;
    public FSharpOption<string> tabbleFav;
    public FSharpOption<string> tabbleWs;
    public Dictionary<string, int> transition_catid_of_catname;
    public FSharpList<Tuple<int, category_data>> cat_cad_list;
    [DebuggerNonUserCode]
    internal FavoriteFolderContinuation(Dictionary<string, string> pathOfDiskId, XElement root, bool ignoreFolderTabbles, FSharpFunc<string, string> un, DateTime now, FSharpFunc<string, string> nome_unico_cat, FSharpOption<int> color_comp, FSharpOption<int> color_generic, FSharpOption<string> tabbleComp, FSharpOption<string> tabbleFav, FSharpOption<string> tabbleWs, Dictionary<string, int> transition_catid_of_catname, FSharpList<Tuple<int, category_data>> cat_cad_list)
    {
      this.pathOfDiskId = pathOfDiskId;
      this.root = root;
      this.ignoreFolderTabbles = ignoreFolderTabbles;
      this.NameTransform = un;
      this.now = now;
      this.nome_unico_cat = nome_unico_cat;
      this.color_comp = color_comp;
      this.color_generic = color_generic;
      this.tabbleComp = tabbleComp;
      this.tabbleFav = tabbleFav;
      this.tabbleWs = tabbleWs;
      this.transition_catid_of_catname = transition_catid_of_catname;
      this.cat_cad_list = cat_cad_list;
    }
    public override FSharpAsync<xml_import_result> Invoke(FSharpList<xml_favorite_folder> xml_fav_folders)
    {
      // The folder list received here goes both to the tabble loader and to CategoryImportState,
      // so both work from the same folders.
      FSharpFunc<Unit, FSharpAsync<FSharpList<xml_tabble>>> tabbleLoader = new FavoriteTabbleLoader(pathOfDiskId, root, ignoreFolderTabbles, NameTransform, nome_unico_cat, color_generic, transition_catid_of_catname, xml_fav_folders);
      // Delay keeps the tabble loader from running until the bind below starts it.
      FSharpAsync<FSharpList<xml_tabble>> loadTabbles = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(tabbleLoader);
      FSharpFunc<FSharpList<xml_tabble>, FSharpAsync<xml_import_result>> importCategories = new CategoryImportState(pathOfDiskId, root, NameTransform, now, color_comp, color_generic, tabbleComp, tabbleFav, tabbleWs, transition_catid_of_catname, cat_cad_list, xml_fav_folders);
      FSharpFunc<AsyncActivation<xml_import_result>, AsyncReturn> bindTabbles = new AsyncBindTabbles(loadTabbles, importCategories);
      return AsyncPrimitives.MakeAsync(bindTabbles);
    }
  }
  /// <summary>
  /// Same bind shape as AsyncBindTabbles, for the favorite-folder list that feeds
  /// FavoriteFolderContinuation.
  /// </summary>
  [Serializable]
  internal sealed class AsyncBindFavoriteFolders : FSharpFunc<AsyncActivation<xml_import_result>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<FSharpList<xml_favorite_folder>> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<FSharpList<xml_favorite_folder>, FSharpAsync<xml_import_result>> binder;
    [DebuggerNonUserCode]
    internal AsyncBindFavoriteFolders(FSharpAsync<FSharpList<xml_favorite_folder>> computation, FSharpFunc<FSharpList<xml_favorite_folder>, FSharpAsync<xml_import_result>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<xml_import_result> ctxt)
    {
      return AsyncPrimitives.Bind(ctxt, computation, binder);
    }
  }
  /// <summary>
  /// First stage: when invoked it reads root attributes and categories at once, then returns an
  /// Async that loads favorite folders and carries on through FavoriteFolderContinuation.
  /// </summary>
  [Serializable]
  internal sealed class ParseXmlAsyncWorker : FSharpFunc<Unit, FSharpAsync<xml_import_result>>
  {
    public Dictionary<string, string> pathOfDiskId;
    public XElement root;
    public assumeEnc assu;
    public bool ignoreFolderTabbles;
    [DebuggerNonUserCode]
    internal ParseXmlAsyncWorker(Dictionary<string, string> pathOfDiskId, XElement root, assumeEnc assu, bool ignoreFolderTabbles)
    {
      this.pathOfDiskId = pathOfDiskId;
      this.root = root;
      this.assu = assu;
      this.ignoreFolderTabbles = ignoreFolderTabbles;
    }
    public override FSharpAsync<xml_import_result> Invoke(Unit unitVar)
    {
      Misc.getUid();
      // An explicit encrypted attribute decides the name transform directly: bool.Parse accepts
      // True or False in any letter case and throws on anything else. Without the attribute, the
      // assu flag chooses between the assumed and no-attribute pickers.
      XAttribute attribute = root.Attribute(XName.Get("encrypted"));
      FSharpFunc<string, string> nameTransform;
      if (attribute == null)
      {
        if (assu.IsAssumeEncryptedIfNotSpecified)
        {
          nameTransform = EncodingPickerAssumed.Instance;
        }
        else
        {
          nameTransform = EncodingPickerNoAttr.Instance;
        }
      }
      else if (bool.Parse(attribute.Value))
      {
        nameTransform = EncodingPickerEncrypted.Instance;
      }
      else
      {
        nameTransform = EncodingPickerPlain.Instance;
      }
      // Captured once and passed down, so every later stage receives this single timestamp.
      DateTime now = DateTime.Now;
      FSharpFunc<string, string> nome_unico_cat = IdentityStringMapper.Instance;
      attribute = root.Attribute(XName.Get("color_comp"));
      FSharpOption<int> color_comp;
      if (attribute == null)
      {
        color_comp = null;
      }
      else
      {
        // int.Parse without a provider uses the current culture and throws on a malformed or
        // out-of-range value; a missing attribute gives None.
        color_comp = FSharpOption<int>.Some(int.Parse(attribute.Value));
      }
      attribute = root.Attribute(XName.Get("color_generic"));
      FSharpOption<int> color_generic;
      if (attribute == null)
      {
        color_generic = null;
      }
      else
      {
        color_generic = FSharpOption<int>.Some(int.Parse(attribute.Value));
      }
      // The three tabble attributes are kept as raw strings and are not passed through the name
      // transform.
      attribute = root.Attribute(XName.Get("tabble_comp"));
      FSharpOption<string> tabbleComp;
      if (attribute == null)
      {
        tabbleComp = null;
      }
      else
      {
        tabbleComp = FSharpOption<string>.Some(attribute.Value);
      }
      attribute = root.Attribute(XName.Get("tabble_fav"));
      FSharpOption<string> tabbleFav;
      if (attribute == null)
      {
        tabbleFav = null;
      }
      else
      {
        tabbleFav = FSharpOption<string>.Some(attribute.Value);
      }
      attribute = root.Attribute(XName.Get("tabble_workspace"));
      FSharpOption<string> tabbleWs;
      if (attribute == null)
      {
        tabbleWs = null;
      }
      else
      {
        tabbleWs = FSharpOption<string>.Some(attribute.Value);
      }
      // Starts empty; the same instance goes to CategoryParser, the folder loader and the later
      // stages, so they all see whatever category parsing leaves in it.
      Dictionary<string, int> transition_catid_of_catname = new Dictionary<string, int>();
      // root must contain a categories element; otherwise Element returns null and the Elements
      // call throws NullReferenceException.
      IEnumerable<XElement> categoryElements = root.Element(XName.Get("categories")).Elements(XName.Get("category"));
      FSharpFunc<int, FSharpFunc<XElement, Tuple<int, category_data>>> parseCategory = new CategoryParser(nameTransform, nome_unico_cat, transition_catid_of_catname);
      // MapIndexed supplies each element's zero-based position as the int argument, so three
      // category elements get 0, 1 and 2. ToList forces the lazy sequence, so every category is
      // parsed here, before the delayed folder loader can run.
      FSharpList<Tuple<int, category_data>> cat_cad_list = SeqModule.ToList(SeqModule.MapIndexed(parseCategory, categoryElements));
      FSharpFunc<Unit, FSharpAsync<FSharpList<xml_favorite_folder>>> folderLoader = new FavoriteFolderLoader(root, ignoreFolderTabbles, nameTransform, transition_catid_of_catname);
      // Nothing after category parsing runs yet: the returned Async first loads favorite folders,
      // then hands them to the continuation.
      FSharpAsync<FSharpList<xml_favorite_folder>> loadFavoriteFolders = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(folderLoader);
      FSharpFunc<FSharpList<xml_favorite_folder>, FSharpAsync<xml_import_result>> continuation = new FavoriteFolderContinuation(pathOfDiskId, root, ignoreFolderTabbles, nameTransform, now, nome_unico_cat, color_comp, color_generic, tabbleComp, tabbleFav, tabbleWs, transition_catid_of_catname, cat_cad_list);
      FSharpFunc<AsyncActivation<xml_import_result>, AsyncReturn> bindFolders = new AsyncBindFavoriteFolders(loadFavoriteFolders, continuation);
      return AsyncPrimitives.MakeAsync(bindFolders);
    }
  }
  /// <summary>
  /// Deferred entry point: when invoked it passes its stored arguments to dbParseXmlAux, so the
  /// parse starts only when the enclosing Async runs.
  /// </summary>
  [Serializable]
  internal sealed class DbParseXmlStep : FSharpFunc<Unit, FSharpAsync<xml_import_result>>
  {
    public Dictionary<string, string> pathOfDiskId;
    public XElement root;
    public assumeEnc assu;
    public bool ignoreFolderTabbles;
    [DebuggerNonUserCode]
    internal DbParseXmlStep(Dictionary<string, string> pathOfDiskId, XElement root, assumeEnc assu, bool ignoreFolderTabbles)
    {
      this.pathOfDiskId = pathOfDiskId;
      this.root = root;
      this.assu = assu;
      this.ignoreFolderTabbles = ignoreFolderTabbles;
    }
    public override FSharpAsync<xml_import_result> Invoke(Unit unitVar)
    {
      return dbParseXmlAux(pathOfDiskId, root, assu, ignoreFolderTabbles);
    }
  }
  /// <summary>
  /// Completes the activation at once with the stored result and does no other work, giving the
  /// async chain a ready-made outcome.
  /// </summary>
  [Serializable]
  internal sealed class CorruptZipHandler : FSharpFunc<AsyncActivation<xml_import_result>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public xml_import_result value;
    [DebuggerNonUserCode]
    internal CorruptZipHandler(xml_import_result value)
    {
      this.value = value;
    }
    public override AsyncReturn Invoke(AsyncActivation<xml_import_result> ctxt)
    {
      return AsyncActivation<xml_import_result>.Success(ctxt, value);
    }
  }
  [Serializable]
  internal sealed class ExceptionToAsyncOption : FSharpFunc<Exception, FSharpOption<FSharpAsync<xml_import_result>>>
  {
    [DebuggerNonUserCode]
    internal ExceptionToAsyncOption()
    {
    }
    /// <summary>
    /// Used as a try-with filter: returning Some for every exception marks it as handled, so it is
    /// not rethrown; each one is turned into the Async built by MapParseException.
    /// </summary>
    public override FSharpOption<FSharpAsync<xml_import_result>> Invoke(Exception x)
    {
      return FSharpOption<FSharpAsync<xml_import_result>>.Some(MapParseException(x));
    }

    /// <summary>
    /// Holds no state, so one shared instance is reused.
    /// </summary>
    internal static readonly ExceptionToAsyncOption Instance = new ExceptionToAsyncOption();
  }
  [Serializable]
  internal sealed partial class AsyncStart : FSharpFunc<AsyncActivation<xml_import_result>, AsyncReturn>
  {
    /// <summary>
    /// The xml_import_result computation given at construction.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<xml_import_result> computation;
    [DebuggerNonUserCode]
    internal AsyncStart(FSharpAsync<xml_import_result> computation)
    {
      this.computation = computation;
    }
  }
}

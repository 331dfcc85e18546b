/*
 * Exposes the application's settings as static properties that read and write the shared
 * ConfigValues fields, and saves single values as binary-serialized files in Misc.g_config_dir.
 * saveVar and loadVar store and read one object per file. saveVarOption writes a "some" or "none"
 * marker string, followed by the value when there is one, and load_var_option reads them back in
 * that same order. load and saveBlocking return delayed F# async workflows, so their work runs
 * only when the caller starts them. The nested FSharpFunc classes are steps of those workflows:
 * loading the XML config document with error handling, and running one async step before another.
 */
using Caching;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Linq;

public static partial class configFile
{
  /// <summary>
  /// Read-only here: the path comes from ConfigValues and cannot be set through this class.
  /// </summary>
  public static string fname_with_path
  {
    get
    {
      return ConfigValues.fname_with_path;
    }
  }

  public static bool gGlobalShortcutAltC
  {
    get
    {
      return ConfigValues.gGlobalShortcutAltC;
    }

    set
    {
      ConfigValues.gGlobalShortcutAltC = value;
    }
  }

  public static bool gGlobalShortcutAltS
  {
    get
    {
      return ConfigValues.gGlobalShortcutAltS;
    }

    set
    {
      ConfigValues.gGlobalShortcutAltS = value;
    }
  }

  public static double gWtSideTreeColumn
  {
    get
    {
      return ConfigValues.gWtSideTreeColumn;
    }

    set
    {
      ConfigValues.gWtSideTreeColumn = value;
    }
  }

  public static double gWtPreviewColumn
  {
    get
    {
      return ConfigValues.gWtPreviewColumn;
    }

    set
    {
      ConfigValues.gWtPreviewColumn = value;
    }
  }

  public static double gHtImagePreviewSidePanelRow
  {
    get
    {
      return ConfigValues.gHtImagePreviewSidePanelRow;
    }

    set
    {
      ConfigValues.gHtImagePreviewSidePanelRow = value;
    }
  }

  public static bool gPowerFolderIntegration
  {
    get
    {
      return ConfigValues.gPowerFolderIntegration;
    }

    set
    {
      ConfigValues.gPowerFolderIntegration = value;
    }
  }

  public static bool gSearchInFilePaths
  {
    get
    {
      return ConfigValues.gSearchInFilePaths;
    }

    set
    {
      ConfigValues.gSearchInFilePaths = value;
    }
  }

  public static bool gSearchInTagNames
  {
    get
    {
      return ConfigValues.gSearchInTagNames;
    }

    set
    {
      ConfigValues.gSearchInTagNames = value;
    }
  }

  public static bool gSearchInComments
  {
    get
    {
      return ConfigValues.gSearchInComments;
    }

    set
    {
      ConfigValues.gSearchInComments = value;
    }
  }

  public static bool gSearchInFileContent
  {
    get
    {
      return ConfigValues.gSearchInFileContent;
    }

    set
    {
      ConfigValues.gSearchInFileContent = value;
    }
  }

  public static bool gShowAdvancedSearchOptionsInAltS
  {
    get
    {
      return ConfigValues.gShowAdvancedSearchOptionsInAltS;
    }

    set
    {
      ConfigValues.gShowAdvancedSearchOptionsInAltS = value;
    }
  }

  public static bool gSearchInWindowsIndex
  {
    get
    {
      return ConfigValues.gSearchInWindowsIndex;
    }

    set
    {
      ConfigValues.gSearchInWindowsIndex = value;
    }
  }

  /// <summary>
  /// An F# option, so null on the C# side means None; check for null before reading Value.
  /// </summary>
  public static FSharpOption<int> gFrequencyRestartFswatcherNetworkDrivesInSeconds
  {
    get
    {
      return ConfigValues.gFrequencyRestartFswatcherNetworkDrivesInSeconds;
    }

    set
    {
      ConfigValues.gFrequencyRestartFswatcherNetworkDrivesInSeconds = value;
    }
  }

  public static FSharpOption<int> gFrequencyRestartFswatcherNormalDrivesInSeconds
  {
    get
    {
      return ConfigValues.gFrequencyRestartFswatcherNormalDrivesInSeconds;
    }

    set
    {
      ConfigValues.gFrequencyRestartFswatcherNormalDrivesInSeconds = value;
    }
  }

  /// <summary>
  /// Optional flag: null (None) means the value has not been set, which is distinct from false.
  /// </summary>
  public static FSharpOption<bool> gThisIsFirstBoot
  {
    get
    {
      return ConfigValues.gThisIsFirstBoot;
    }

    set
    {
      ConfigValues.gThisIsFirstBoot = value;
    }
  }

  public static bool gLogFileSystemWatcherEvents
  {
    get
    {
      return ConfigValues.gLogFileSystemWatcherEvents;
    }

    set
    {
      ConfigValues.gLogFileSystemWatcherEvents = value;
    }
  }

  /// <summary>
  /// Optional connection string; null (None) when no value is configured.
  /// </summary>
  public static FSharpOption<string> gConnectionStringToSqlDirect
  {
    get
    {
      return ConfigValues.gConnectionStringToSqlDirect;
    }

    set
    {
      ConfigValues.gConnectionStringToSqlDirect = value;
    }
  }

  public static FSharpOption<string> gWebApiAddress
  {
    get
    {
      return ConfigValues.gWebApiAddress;
    }

    set
    {
      ConfigValues.gWebApiAddress = value;
    }
  }

  /// <summary>
  /// Returns null (None) when the file is missing, or when deserialization throws
  /// SerializationException or InvalidCastException; other exceptions propagate. Only pairs with
  /// saveVar: a file written by saveVarOption gives back just its leading marker string, for
  /// example Some("some"), and not the stored value.
  /// </summary>
  public static FSharpOption<object> loadVar(string v_name)
  {
    string fname = Path.Combine(Misc.g_config_dir, v_name);
    if (File.Exists(fname) != true)
    {
      return null;
    }

    // The file is opened outside the try, so access errors such as a locked file escape to the
    // caller rather than becoming None.
    using (FileStream fs = File.OpenRead(fname))
    {
      BinaryFormatter formatter = new BinaryFormatter();
      try
      {
        return FSharpOption<object>.Some(formatter.Deserialize(fs));
      }
      catch (Exception x) when ((x is SerializationException) || (x is InvalidCastException))
      {
        return null;
      }
    }
  }

  public static FSharpOption<DateTime> gLastTimeIWroteTheConfigFile
  {
    get
    {
      return ConfigValues.gLastTimeIWroteTheConfigFile;
    }

    set
    {
      ConfigValues.gLastTimeIWroteTheConfigFile = value;
    }
  }

  /// <summary>
  /// Delay defers the whole body, so nothing runs until the async is started, and each start runs
  /// it again.
  /// </summary>
  public static FSharpAsync<Misc.connectionInfoFromConfig> load()
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Misc.connectionInfoFromConfig>(ConfigLoadAsync.Instance);
  }

  /// <summary>
  /// The user data is optional; passing null (None) is allowed by the signature. As with load, the
  /// work is deferred until the returned async is started.
  /// </summary>
  public static FSharpAsync<Unit> saveBlocking(FSharpOption<Tabbles_decl.userData> ud)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new LoadConfigDocumentAsync(ud));
  }

  /// <summary>
  /// FileMode.Create truncates any existing file, so the previous value is replaced. IOException
  /// and ArgumentNullException are swallowed, so a failed write can leave the old value lost and no
  /// new one saved; any other exception is rethrown.
  /// </summary>
  public static void saveVar<a>(a v, string v_name)
  {
    try
    {
      // Ensures the config directory exists before the file is opened under it.
      Misc.create_tabble_dirs();
      string fname = Path.Combine(Misc.g_config_dir, v_name);
      using (FileStream fs = File.Open(fname, FileMode.Create))
      {
        new BinaryFormatter().Serialize(
            fs, v);
        fs.Close();
      }
    }
    catch (Exception x)
    {
      if ((!(x is IOException)) && (!(x is ArgumentNullException)))
      {
        throw;
      }
    }
  }

  /// <summary>
  /// File layout: the string "none" alone for None, or the string "some" followed by the serialized
  /// value for Some. load_var_option depends on this order.
  /// </summary>
  public static void saveVarOption<a>(FSharpOption<a> v, string v_name)
  {
    try
    {
      Misc.create_tabble_dirs();
      string fname = Path.Combine(Misc.g_config_dir, v_name);
      using (FileStream fs = File.Open(fname, FileMode.Create))
      {
        BinaryFormatter formatter = new BinaryFormatter();
        // An F# None arrives here as null.
        if (v != null)
        {
          a vv = v.Value;
          formatter.Serialize(
              fs, "some");
          formatter.Serialize(
              fs, vv);
        }
        else
        {
          formatter.Serialize(
              fs, "none");
        }

        fs.Close();
      }
    }
    catch (Exception x)
    {
      if ((!(x is IOException)) && (!(x is ArgumentNullException)))
      {
        throw;
      }
    }
  }

  /// <summary>
  /// Returns Lvv_file_non_esiste for a missing file and also for an unreadable one. It returns
  /// NewLvv_file_presente(null) for a stored None and NewLvv_file_presente(Some v) for a stored
  /// value, so callers can tell "absent" apart from "saved as None".
  /// </summary>
  public static ConfigFileState load_var_option(string v_name)
  {
    string fname = Path.Combine(Misc.g_config_dir, v_name);
    if (File.Exists(fname) != true)
    {
      return ConfigFileState.Lvv_file_non_esiste;
    }

    using (FileStream fs = File.OpenRead(fname))
    {
      BinaryFormatter formatter = new BinaryFormatter();
      try
      {
        // A file written by saveVar with a non-string value fails this cast with
        // InvalidCastException and is reported as missing.
        string o = (string)(formatter.Deserialize(fs));
        if (string.Equals(o, "none"))
        {
          return ConfigFileState.NewLvv_file_presente(null);
        }

        if (string.Equals(o, "some"))
        {
          object v = formatter.Deserialize(fs);
          return ConfigFileState.NewLvv_file_presente(FSharpOption<object>.Some(v));
        }

        // A file whose first object is a string other than the two markers, such as one saved by
        // saveVar with a plain string, is passed to Tabbles_decl.fail2.
        return Tabbles_decl.fail2<ConfigFileState>(@"ccìcìc");
      }
      catch (Exception x) when ((x is SerializationException) || (x is InvalidCastException))
      {
        return ConfigFileState.Lvv_file_non_esiste;
      }
    }
  }

  /// <summary>
  /// Completes the async at once with the document captured at construction; no further work is
  /// done.
  /// </summary>
  [Serializable]
  internal sealed class DocumentContinuation : FSharpFunc<AsyncActivation<XDocument>, AsyncReturn>
  {
    public XDocument value;

    internal DocumentContinuation(XDocument value)
    {
      this.value = value;
    }

    public override AsyncReturn Invoke(AsyncActivation<XDocument> ctxt)
    {
      return AsyncActivation<XDocument>.Success(ctxt, value);
    }
  }

  [Serializable]
  internal sealed class LoadDocumentFunc : FSharpFunc<Unit, FSharpAsync<XDocument>>
  {
    /// <summary>
    /// Stateless, so one shared instance serves every load.
    /// </summary>
    internal static readonly LoadDocumentFunc Instance = new LoadDocumentFunc();

    internal LoadDocumentFunc()
    {
    }

    public override FSharpAsync<XDocument> Invoke(Unit unitVar)
    {
      // The load is synchronous inside the async body. Because DelayedDocumentLoad wraps this step
      // in TryWithDocument, a missing or malformed file raises an exception here that reaches
      // FallbackDocumentHandler instead of the caller.
      XDocument xml_doc = XDocument.Load(fname_with_path, LoadOptions.PreserveWhitespace);
      return AsyncPrimitives.MakeAsync<XDocument>(new DocumentContinuation(xml_doc));
    }
  }

  [Serializable]
  internal sealed partial class DocumentValueContinuation : FSharpFunc<AsyncActivation<XDocument>, AsyncReturn>
  {
    public XDocument value;

    internal DocumentValueContinuation(XDocument value)
    {
      this.value = value;
    }
  }

  /// <summary>
  /// Always returns Some, so every exception from the wrapped load is handled by the async from
  /// handleLoadError, and none is re-raised by the try/with itself.
  /// </summary>
  [Serializable]
  internal sealed class FallbackDocumentHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<XDocument>>>
  {
    internal static readonly FallbackDocumentHandler Instance = new FallbackDocumentHandler();

    internal FallbackDocumentHandler()
    {
    }

    public override FSharpOption<FSharpAsync<XDocument>> Invoke(Exception x)
    {
      return FSharpOption<FSharpAsync<XDocument>>.Some(handleLoadError(x));
    }
  }

  [Serializable]
  internal sealed class TryWithDocument : FSharpFunc<AsyncActivation<XDocument>, AsyncReturn>
  {
    public FSharpAsync<XDocument> computation;

    internal TryWithDocument(FSharpAsync<XDocument> computation)
    {
      this.computation = computation;
    }

    public override AsyncReturn Invoke(AsyncActivation<XDocument> ctxt)
    {
      // Runs the delayed load under the current continuation; an exception is passed to the
      // handler, and success continues with the loaded document.
      return AsyncPrimitives.TryWith<XDocument>(ctxt, computation, FallbackDocumentHandler.Instance);
    }
  }

  [Serializable]
  internal sealed class DelayedDocumentLoad : FSharpFunc<Unit, FSharpAsync<XDocument>>
  {
    internal static readonly DelayedDocumentLoad Instance = new DelayedDocumentLoad();

    internal DelayedDocumentLoad()
    {
    }

    public override FSharpAsync<XDocument> Invoke(Unit unitVar)
    {
      // Delaying the load matters: XDocument.Load runs only inside TryWith, so its exceptions are
      // caught. An eager load would throw before the handler was in place.
      FSharpAsync<XDocument> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<XDocument>(LoadDocumentFunc.Instance);
      return AsyncPrimitives.MakeAsync<XDocument>(new TryWithDocument(computation));
    }
  }

  /// <summary>
  /// Finishes the async at once with the captured connection info.
  /// </summary>
  [Serializable]
  internal sealed class ConnectionInfoContinuation : FSharpFunc<AsyncActivation<Misc.connectionInfoFromConfig>, AsyncReturn>
  {
    public Misc.connectionInfoFromConfig up;

    internal ConnectionInfoContinuation(Misc.connectionInfoFromConfig up)
    {
      this.up = up;
    }

    public override AsyncReturn Invoke(AsyncActivation<Misc.connectionInfoFromConfig> ctxt)
    {
      return AsyncActivation<Misc.connectionInfoFromConfig>.Success(ctxt, up);
    }
  }

  [Serializable]
  internal sealed partial class ConnectionInfoClosure : FSharpFunc<Unit, FSharpAsync<Misc.connectionInfoFromConfig>>
  {
    /// <summary>
    /// Values captured when this closure is built, for use by the step that runs later; each string
    /// may be null (None).
    /// </summary>
    public XElement root;
    public FSharpOption<string> muname;
    public FSharpOption<string> mpass;
    public FSharpOption<string> conn;

    internal ConnectionInfoClosure(XElement root, FSharpOption<string> muname, FSharpOption<string> mpass, FSharpOption<string> conn)
    {
      this.root = root;
      this.muname = muname;
      this.mpass = mpass;
      this.conn = conn;
    }
  }

  /// <summary>
  /// Returns the same prebuilt async on every call instead of building a new one, so any work it
  /// performs runs again each time it is started.
  /// </summary>
  [Serializable]
  internal sealed class DelayedConnectionInfo : FSharpFunc<Unit, FSharpAsync<Misc.connectionInfoFromConfig>>
  {
    public FSharpAsync<Misc.connectionInfoFromConfig> computation2;

    internal DelayedConnectionInfo(FSharpAsync<Misc.connectionInfoFromConfig> computation2)
    {
      this.computation2 = computation2;
    }

    public override FSharpAsync<Misc.connectionInfoFromConfig> Invoke(Unit unitVar0)
    {
      return computation2;
    }
  }

  [Serializable]
  internal sealed class SequencedConnectionInfo : FSharpFunc<AsyncActivation<Misc.connectionInfoFromConfig>, AsyncReturn>
  {
    public FSharpAsync<Unit> computation1;
    public FSharpFunc<Unit, FSharpAsync<Misc.connectionInfoFromConfig>> part2;

    internal SequencedConnectionInfo(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Misc.connectionInfoFromConfig>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    public override AsyncReturn Invoke(AsyncActivation<Misc.connectionInfoFromConfig> ctxt)
    {
      // Runs computation1 to completion, then calls part2 with unit and continues with the async
      // it returns. If computation1 fails, part2 never runs and the error goes to the
      // continuation.
      return AsyncPrimitives.Bind<Misc.connectionInfoFromConfig, Unit>(ctxt, computation1, part2);
    }
  }

  [Serializable]
  internal sealed partial class ConnectionInfoFromDocument : FSharpFunc<XDocument, FSharpAsync<Misc.connectionInfoFromConfig>>
  {
    /// <summary>
    /// Holds no captured state, so an instance only carries the mapping from a loaded XDocument to
    /// an async connection-info result.
    /// </summary>
    internal ConnectionInfoFromDocument()
    {
    }
  }
}

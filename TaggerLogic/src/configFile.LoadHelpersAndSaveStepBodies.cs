using System;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Caching;
using static Tabbles_decl;

/// <summary>
/// Steps of the settings file's load and save that no file of the module held, written from the
/// steps around them.
/// </summary>
public static partial class configFile
{
    /// <summary>
    /// The connection string to the SQL Server database, from the settings file.
    /// </summary>
    public static string getConnectionStringSqlDirect()
    {
        FSharpOption<string> conn = gConnectionStringToSqlDirect;
        if (conn == null)
        {
            return fail2<string>("connection string to sql server not found in the config file");
        }
        return conn.Value;
    }

    /// <summary>
    /// The folder of the local database file when the settings file names none.
    /// </summary>
    internal static string defaultFolderContainingMdfTabblesLocal()
    {
        return Path.Combine(Misc.g_config_dir, "db");
    }

    /// <summary>
    /// A settings file that is missing or not well formed is read as an empty one.
    /// </summary>
    internal static FSharpAsync<XDocument> handleLoadError(Exception x)
    {
        if (x is FileNotFoundException || x is DirectoryNotFoundException || x is XmlException)
        {
            myLog.logPrint("config file not loaded, using the defaults: " + x.Message, null, false);
            XDocument blank = new XDocument(new XDeclaration("1.0", "utf-8", "yes"), new XElement(XName.Get("config")));
            return AsyncPrimitives.MakeAsync<XDocument>(new DocumentValueContinuation(blank));
        }
        System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(x).Throw();
        return null;
    }

    internal sealed partial class DocumentValueContinuation
    {
        public override AsyncReturn Invoke(AsyncActivation<XDocument> ctxt)
        {
            return AsyncActivation<XDocument>.Success(ctxt, value);
        }
    }

    private static bool readBool(XElement root, string name, bool dflt)
    {
        XAttribute a = root.Attribute(XName.Get(name));
        return a == null ? dflt : bool.Parse(a.Value);
    }

    private static double readDouble(XElement root, string name, double dflt)
    {
        XAttribute a = root.Attribute(XName.Get(name));
        return a == null ? dflt : double.Parse(a.Value);
    }

    /// <summary>
    /// The rest of the load: the settings that the save writes and the first part of the load
    /// does not read, then the SQL credentials as the result.
    /// </summary>
    internal sealed partial class ConnectionInfoClosure
    {
        public override FSharpAsync<Misc.connectionInfoFromConfig> Invoke(Unit unitVar)
        {
            XAttribute network = root.Attribute(XName.Get("freq_restart_fswatcher_network_drives_seconds"));
            gFrequencyRestartFswatcherNetworkDrivesInSeconds = FSharpOption<int>.Some(network == null ? 600 : int.Parse(network.Value));
            XAttribute normal = root.Attribute(XName.Get("freq_restart_fswatcher_normal_drives_seconds"));
            gFrequencyRestartFswatcherNormalDrivesInSeconds = FSharpOption<int>.Some(normal == null ? 3600 : int.Parse(normal.Value));
            gThisIsFirstBoot = FSharpOption<bool>.Some(readBool(root, "first_boot", true));
            gWtSideTreeColumn = readDouble(root, "side_tree_width", gWtSideTreeColumn);
            gWtPreviewColumn = readDouble(root, "preview_panel_width", gWtPreviewColumn);
            gHtImagePreviewSidePanelRow = readDouble(root, "preview_img_height", gHtImagePreviewSidePanelRow);
            UserSettings.WriteTagsAsMetadata = readBool(root, "write_tags_as_metadata", UserSettings.WriteTagsAsMetadata);
            UserSettings.DisableOverlays = readBool(root, "disable_overlays", UserSettings.DisableOverlays);
            XAttribute dontWant = root.Attribute(XName.Get("do_not_want_to_see_popup_new_version_for_1_month"));
            Misc.gDontWantToSeePopupNewVersionForOneMonth = dontWant == null ? null : FSharpOption<bool>.Some(bool.Parse(dontWant.Value));
            XAttribute lastShown = root.Attribute(XName.Get("last_shown_popup_new_version"));
            Misc.gLastShownPopupNewVersion = lastShown == null ? null : FSharpOption<DateTime>.Some(DateTime.Parse(lastShown.Value, date_culture_invariant));
            XAttribute mode = root.Attribute(XName.Get("sytador_mode"));
            gTabblesMode = mode == null ? null : FSharpOption<tabblesMode>.Some(mode.Value == "cloud" ? tabblesMode.TmCloud : mode.Value == "lan" ? tabblesMode.TmLan : tabblesMode.TmLocal);
            return AsyncPrimitives.MakeAsync(new ConnectionInfoContinuation(new Misc.connectionInfoFromConfig(muname, mpass, conn)));
        }
    }

    /// <summary>
    /// Writes the frequency (seconds) of the restart of the file system watchers of network
    /// drives.
    /// </summary>
    internal sealed partial class WriteNetworkDrivesFrequency
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            root.Add(new XAttribute(XName.Get("freq_restart_fswatcher_network_drives_seconds"), freq));
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Writes the frequency (seconds) of the restart of the file system watchers of local drives.
    /// </summary>
    internal sealed partial class WriteNormalDrivesFrequency
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            root.Add(new XAttribute(XName.Get("freq_restart_fswatcher_normal_drives_seconds"), freq));
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    internal sealed partial class SetOverlayLogAndRemoveUsername
    {
        public FSharpOption<userData> UserData;
        public XDocument doc;
        public XElement root;

        internal SetOverlayLogAndRemoveUsername(FSharpOption<userData> ud, XDocument doc, XElement root)
        {
            this.UserData = ud;
            this.doc = doc;
            this.root = root;
        }
    }

    /// <summary>
    /// A step of the save of the settings: the user, the document and its root.
    /// </summary>
    internal abstract class ConfigSaveStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpOption<userData> UserData;
        public XDocument doc;
        public XElement root;

        protected ConfigSaveStep(FSharpOption<userData> ud, XDocument doc, XElement root)
        {
            this.UserData = ud;
            this.doc = doc;
            this.root = root;
        }
    }

    /// <summary>
    /// Writes the name of the logged-in user, then goes on with the rest of the save.
    /// </summary>
    internal sealed class SetUsernameAttribute : ConfigSaveStep
    {
        internal SetUsernameAttribute(FSharpOption<userData> ud, XDocument doc, XElement root) : base(ud, doc, root)
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            if (UserData != null)
            {
                root.Add(new XAttribute(XName.Get("username"), UserData.Value.udUserName));
            }
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new SaveUserDataComputation(UserData, doc, root));
        }
    }

    internal sealed class ContinueWithUsername : AsyncThen<Unit> { internal ContinueWithUsername(FSharpAsync<Unit> computation) : base(computation) { } }

    internal sealed class BindUsernameStep : AsyncBinding<Unit, Unit> { internal BindUsernameStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) : base(computation, binder) { } }

    /// <summary>
    /// Hands the save on to the steps that do not depend on the user: mode, popups, first boot,
    /// shortcuts, and the write of the file.
    /// </summary>
    internal sealed partial class SaveUserDataComputation
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> next = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new RemoveSytadorMode(doc, root));
            return AsyncPrimitives.MakeAsync<Unit>(new RemoveSytadorModeBind(ExtraTopLevelOperators.DefaultAsyncBuilder.Zero(), new RemoveSytadorModeContinuation(next)));
        }
    }

    internal sealed partial class BindRemoveTag0
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal BindRemoveTag0(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }
    }

    internal sealed class ReturnDelayedRemoveTag0 : AsyncThen<Unit> { internal ReturnDelayedRemoveTag0(FSharpAsync<Unit> computation) : base(computation) { } }

    /// <summary>
    /// Writes the owners of the confidentiality tags 0 to 2 (each one removed first, so none is
    /// added twice), then goes on with the owner of tag 3.
    /// </summary>
    internal sealed class WriteTag0Computation : ConfigSaveStep
    {
        internal WriteTag0Computation(FSharpOption<userData> ud, XDocument doc, XElement root) : base(ud, doc, root)
        {
        }

        private void writeOwner(string name, FSharpOption<int> owner)
        {
            XAttribute old = root.Attribute(XName.Get(name));
            if (old != null)
            {
                old.Remove();
            }
            if (owner != null)
            {
                root.Add(new XAttribute(XName.Get(name), owner.Value));
            }
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            if (UserData != null)
            {
                writeOwner("confid_tag_0_owner", UserData.Value.udIdOwnerConfidTag0);
                writeOwner("confid_tag_1_owner", UserData.Value.udIdOwnerConfidTag1);
                writeOwner("confid_tag_2_owner", UserData.Value.udIdOwnerConfidTag2);
            }
            FSharpAsync<Unit> next = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ConfidTagRemoveStep(UserData, doc, root));
            return AsyncPrimitives.MakeAsync<Unit>(new BindWriteTag2(ExtraTopLevelOperators.DefaultAsyncBuilder.Zero(), new ConfidTagDelayReturn(next)));
        }
    }

    internal sealed partial class BindWriteTag2
    {
        internal BindWriteTag2(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation1, part2);
        }
    }
}

/// <summary>
/// Paths of the program's settings.
/// </summary>
public static class Tabbles_globals
{
    public static string User_configPath => configFile.fname_with_path;
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Xunit;

// A plug-in of the kind the program loads: it hears of the tags.
public class ListeningPlugin : TaggerApi.IEventListener
{
    public readonly List<string> heard = new List<string>();

    public void onTagCreated(TaggerApi.Tag tag) => heard.Add("created " + tag.Name);

    public void onTagsRemoved(IList<TaggerApi.Tag> tags, IList<string> items) =>
        heard.Add("removed " + string.Join(",", tags.Select(t => t.Name)) + " from " + string.Join(",", items));
}

public abstract class AbstractPlugin : TaggerApi.IPlugin
{
}

internal class HiddenPlugin : TaggerApi.IPlugin
{
}

// The plug-ins: found in the plugins folder at start-up (Tabbles_logic.loadPlugins) and told when
// tags are taken off items (dbFunctionsWithTransactions.TagRemovalWorkflow).
public class PluginsTests
{
    [Fact]
    public void The_public_plugin_classes_of_the_folder_s_assemblies_are_made()
    {
        string folder = Path.Combine(Path.GetTempPath(), "plugins-" + Guid.NewGuid());
        Directory.CreateDirectory(folder);
        File.Copy(typeof(PluginsTests).Assembly.Location, Path.Combine(folder, "some.plugin.dll"));
        File.WriteAllText(Path.Combine(folder, "readme.txt"), "not an assembly");

        FSharpList<TaggerApi.IPlugin> plugins = Tabbles_logic.loadPlugins(folder);

        Assert.Equal(new[] { "ListeningPlugin" }, plugins.Select(p => p.GetType().Name));
        Assert.Empty(Tabbles_logic.loadPlugins(Path.Combine(folder, "missing")));
    }

    [Fact]
    public void Removing_tags_tells_each_listening_plugin_which_items_lost_them()
    {
        // The plug-in step of the untagging, as TagRemovalWorkflow runs it over MiscBeforeDb.gPlugins
        // (the steps after it need WPF).
        ListeningPlugin plugin = new ListeningPlugin();
        var tags = ListModule.OfSeq(new[] { new Tabbles_decl.phTag("red", 1), new Tabbles_decl.phTag("old", 1) });
        var a = Tabbles_decl.ctInDbFormat.NewCtFile(new Tabbles_decl.fileInDbFormat(@"C:\a.txt", "PC", 1, false));
        var b = Tabbles_decl.ctInDbFormat.NewCtFile(new Tabbles_decl.fileInDbFormat(@"C:\b.txt", "PC", 1, false));
        var tellPlugin = new dbFunctionsWithTransactions.PluginUpdateClosure(tags, ListModule.OfSeq(new[] { a, b }), ListModule.OfSeq(new[] { b }));
        var plugins = ListModule.OfSeq(new TaggerApi.IPlugin[] { plugin, new HiddenPlugin() });

        FSharpAsync.RunSynchronously(Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.For(plugins, tellPlugin), null, null);

        Assert.Equal(new[] { @"removed red,old from C:\b.txt" }, plugin.heard);
    }
}

using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

// The sample tags of a new database (Tabbles_logic.StartupActivationAndSampleTags): the archives that the start project's build puts
// beside the program, read by the first step of dbImportExport's reading (MiscBeforeDb.readXmlMaybeZipped).
public class SampleTagsTests
{
    [Fact]
    public void Both_sample_archives_read_as_unscrambled_exports_of_a_few_tags_and_no_files()
    {
        string start = Path.GetDirectoryName(typeof(SampleTagsTests).Assembly.Location).Replace(Path.Combine("tests", "bin"), Path.Combine("TaggerStart", "bin"));
        foreach (string archive in new[] { "defaultDbTabbles.zip", "defaultDbConfid.zip" })
        {
            XElement root = Assert.IsType<Misc.xmlReadSuccessFailure.XSuccess>(MiscBeforeDb.readXmlMaybeZipped(Path.Combine(start, archive))).Item;
            Assert.Null(root.Attribute("encrypted"));
            Assert.Single(root.Element("categories").Elements("category"));
            Assert.Equal(4, root.Element("tabbles").Elements("tabble").Count());
            Assert.Empty(root.Descendants("file"));
        }
    }
}

/*
 * Tests, with xUnit, how database rows become the program's values. Row builds a
 * one-column-per-field DataTable row, and each test feeds such rows to the sqlServerInterop
 * readers, or a query to exactlyOneOrNone, then checks which case comes back and its fields.
 */
using System;
using System.Data;
using System.Linq;
using Microsoft.FSharp.Core;
using Xunit;

// Reading the rows that the database's stored procedures give back (sqlServerInterop).
public class DataRowsTests
{
    /// <summary>
    /// Columns are added in the order given; a null value is stored as DBNull.Value so that typed
    /// columns can hold an absent value. The row is never added to the table's Rows.
    /// </summary>
    private static DataRow Row(params (string name, Type type, object value)[] columns)
    {
        DataTable t = new DataTable();
        foreach (var c in columns) t.Columns.Add(c.name, c.type);
        DataRow r = t.NewRow();
        foreach (var c in columns) r[c.name] = c.value ?? DBNull.Value;
        return r;
    }

    /// <summary>
    /// Fills the file, link and command columns at once, so the case ctOfDataRow picks rests only
    /// on which of fiPath, uOwner and gCmdLine are null.
    /// </summary>
    private static DataRow CtRow(object fiPath, object uOwner, object gCmdLine) => Row(
        ("idCt", typeof(int), 7),
        ("fiPath", typeof(string), fiPath), ("fiMachineName", typeof(string), "PC1"), ("fiOrg", typeof(int), 3), ("fiIsDir", typeof(bool), true),
        ("uUrl", typeof(string), "http://a.example/"), ("uOwner", typeof(int), uOwner), ("uDesc", typeof(string), "a link"),
        ("gCmdLine", typeof(string), gCmdLine), ("gOwner", typeof(int), 5), ("gDesc", typeof(string), "a command"));

    [Fact]
    public void A_file_row_becomes_a_file_on_the_stored_or_the_forced_machine()
    {
        // A null option means no machine is forced, so the machine name comes from fiMachineName.
        var stored = (Tabbles_decl.ctInDbFormat.CtFile)sqlServerInterop.ctOfDataRow(null, CtRow(@"C:\docs\a.txt", 2, "cmd"));
        Assert.Equal(@"C:\docs\a.txt", stored.Item.fiPath);
        Assert.Equal("PC1", stored.Item.fiMachineName);
        Assert.Equal(3, stored.Item.fiOrganization);
        Assert.True(stored.Item.fiIsDir);

        // Some("PC2") replaces the stored "PC1".
        var forced = (Tabbles_decl.ctInDbFormat.CtFile)sqlServerInterop.ctOfDataRow(FSharpOption<string>.Some("PC2"), CtRow(@"C:\docs\a.txt", 2, "cmd"));
        Assert.Equal("PC2", forced.Item.fiMachineName);
    }

    [Fact]
    public void A_row_without_a_file_is_a_link_before_a_command()
    {
        // fiPath is null but uOwner is 2, so the row reads as a link even though gCmdLine is also
        // set.
        var url = (Tabbles_decl.ctInDbFormat.CtUrl)sqlServerInterop.ctOfDataRow(null, CtRow(null, 2, "cmd"));
        Assert.Equal("http://a.example/", url.Item.luUrl);
        Assert.Equal(2, url.Item.luIdUserOwner);

        // With both fiPath and uOwner null, only the command is left.
        Assert.True(sqlServerInterop.ctOfDataRow(null, CtRow(null, null, "cmd")).IsCtGen);
    }

    /// <summary>
    /// tagName is filled only when tagIdOwner is given, and fshPath only when fshIdOwner is; every
    /// other owner column is null.
    /// </summary>
    private static DataRow TabbleRow(object tagIdOwner, object fshIdOwner, object fshName) => Row(
        ("tagName", typeof(string), tagIdOwner == null ? null : "invoices"), ("tagIdOwner", typeof(int), tagIdOwner),
        ("fshIdOwner", typeof(int), fshIdOwner), ("fshPath", typeof(string), fshIdOwner == null ? null : @"C:\a\docs"),
        ("fshMachineName", typeof(string), "PC1"), ("fshName", typeof(string), fshName),
        ("extIdOwner", typeof(int), null), ("extExt", typeof(string), null), ("isAFolderIdOwner", typeof(int), null),
        ("isTaggedIdOwner", typeof(int), null), ("isUrlIdOwner", typeof(int), null));

    [Fact]
    public void A_tabble_row_reads_back_as_a_tag_or_a_folder_named_by_its_path()
    {
        var tag = (Tabbles_decl.physicalTabbleSet.PtsTag)((Tabbles_decl.phTabble.PhysicalSetCase)sqlServerInterop.PhTabbleFromDataRow(TabbleRow(4, null, null), null)).Item;
        Assert.Equal("invoices", tag.Item.pgName);
        Assert.Equal(4, tag.Item.pgIdOwner);

        var folder = (Tabbles_decl.physicalTabbleSet.PtsFolder)((Tabbles_decl.phTabble.PhysicalSetCase)sqlServerInterop.PhTabbleFromDataRow(TabbleRow(null, 2, null), null)).Item;
        // The folder's name is the last segment of fshPath: "C:\a\docs" gives "docs".
        Assert.Equal("docs", folder.Item.lfName);
        Assert.Equal("PC1", folder.Item.lfMachineName);
        // With neither a tag owner nor a folder owner, the row can't be read.
        Assert.ThrowsAny<Exception>(() => sqlServerInterop.PhTabbleFromDataRow(TabbleRow(null, null, null), null));
    }

    [Fact]
    public void Bool_columns_may_come_as_bit_int_or_byte()
    {
        Assert.True(sqlServerInterop.boolOfObjIntOrByte(Row(("b", typeof(int), 1)), "b"));
        // A byte 2 reads as false, so a nonzero value alone is not true.
        Assert.False(sqlServerInterop.boolOfObjIntOrByte(Row(("b", typeof(byte), (byte)2)), "b"));
        Assert.ThrowsAny<Exception>(() => sqlServerInterop.boolOfObjIntOrByte(Row(("b", typeof(int), null)), "b"));
    }

    [Fact]
    public void A_lookup_that_must_find_at_most_one_row_fails_on_two()
    {
        // F# None is null at runtime, so an empty query gives null, one row gives Some 4, and two
        // rows throw.
        Assert.Null(dbFunctionsWithTransactions.exactlyOneOrNone(new int[0].AsQueryable()));
        Assert.Equal(4, dbFunctionsWithTransactions.exactlyOneOrNone(new[] { 4 }.AsQueryable()).Value);
        Assert.Throws<dbFunctionsWithTransactions.MoreThanOne>(() => dbFunctionsWithTransactions.exactlyOneOrNone(new[] { 4, 5 }.AsQueryable()));
    }
}

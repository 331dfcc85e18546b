using System;
using System.IO;
using Microsoft.FSharp.Control;
using Xunit;

// Reading the tags kept in an Office file: what the user is told when the file can't be read (docxTag).
public class OfficeTagsTests
{
    private static Misc.resultGetTagsFromDocument Outcome(Exception e) =>
        FSharpAsync.RunSynchronously(docxTag.ConvertExceptionToResult(e), null, null);

    [Fact]
    public void A_file_that_cannot_be_read_is_told_apart_by_its_error()
    {
        Assert.True(Outcome(new FileNotFoundException("gone")).IsRgtpFileNotFound);
        Assert.True(Outcome(new DirectoryNotFoundException("gone")).IsRgtpFileNotFound);
        Assert.True(Outcome(new IOException("locked", unchecked((int)0x80070020))).IsRgtpFailOpenInAnotherApp);
        Assert.True(Outcome(new UnauthorizedAccessException()).IsRgtpUnauthorizedAccessException);
        Assert.True(Outcome(new InvalidOperationException()).IsRtgpOtherUnknownError);
    }
}

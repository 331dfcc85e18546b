using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

/// <summary>
/// The parts of mainRec (files mainRec.50 and up, and the odd copies) that no file held, joined to
/// the copies that stand for them.
/// </summary>
public static partial class mainRec
{
    /// <summary>
    /// The bookmark window's create-tag click (BookmarkClickHandler) does what
    /// StartCreateTabbleHandler does: it runs CreateTabbleAsync, which holds the body.
    /// </summary>
    internal sealed partial class CreateBookmarkComputation
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar) => new CreateTabbleAsync(this.wnd, this.uid).Invoke(unitVar);
    }
}

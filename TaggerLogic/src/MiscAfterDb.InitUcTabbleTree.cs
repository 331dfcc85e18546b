using TaggerLibCSharp;

/// <summary>
/// Members of MiscAfterDb that mainRec uses and no file held.
/// </summary>
public static partial class MiscAfterDb
{
    /// <summary>
    /// Prepares a new line of a tree or list of tabbles: by default its tooltip is the tabble's name
    /// (the callers that know the owner put it there afterwards), and its background goes back to
    /// transparent when the mouse leaves it.
    /// </summary>
    public static void initUcTabbleTree(ucTabbleTree kit)
    {
        kit.ToolTip = kit.m_ak_str;
        Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<System.Windows.Input.MouseEventHandler, System.Windows.Input.MouseEventArgs>(new MiscBeforeDb.MouseLeaveAttach(kit), new MiscBeforeDb.MouseLeaveDetach(kit), MouseHandlerFactory.Instance)
            .AddHandler(new System.Windows.Input.MouseEventHandler(new TransparentBrushSetter(kit).Invoke));
    }
}

using TaggerLibCSharp;

/// <summary>
/// Members of MiscAfterDb that mainRec uses and no file held.
/// </summary>
public static partial class MiscAfterDb
{
    /// <summary>
    /// Prepares a new line of a tree or list of tabbles: by default its tooltip is the tabble's name
    /// (the callers that know the owner put it there afterwards).
    /// </summary>
    public static void initUcTabbleTree(ucTabbleTree kit)
    {
        kit.ToolTip = kit.m_ak_str;
    }
}

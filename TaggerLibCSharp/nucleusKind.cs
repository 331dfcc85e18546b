namespace TaggerLibCSharp
{
    /// <summary>
    /// What the nucleus at the centre of a tag shows: nothing, or the kind of thing the tag stands for.
    /// </summary>
    public enum nucleusKind
    {
        noOne,
        workspace,
        favorites,
        computer,
        file,
        folder,
        Removable,
        Standalone_file_system
    }
}

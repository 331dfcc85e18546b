namespace TaggerLibCSharp
{
    /// <summary>
    /// A window built around the quick tag selector.
    /// </summary>
    public interface windowWithTabbleSelector
    {
        uc_quick_tabble_selector ts { get; }
    }
}

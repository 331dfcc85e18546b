namespace Caching
{
    /// <summary>
    /// The user's choices that the settings file keeps: whether tags are also written into the
    /// files as metadata, and whether the Explorer overlay icons are off.
    /// </summary>
    internal static class UserSettings
    {
        internal static bool WriteTagsAsMetadata = false;
        internal static bool DisableOverlays = false;
    }
}

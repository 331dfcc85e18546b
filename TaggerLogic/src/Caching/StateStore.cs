/*
 * Holds the program's shared state in static fields: a database encryption flag, the applied-rules
 * window, per-extension and per-program lookup tables, and WPF images and a brush used for icons.
 * Globals reaches these fields through properties, so any code can read or replace them. Each
 * field starts as null or zero, except EncryptDb, which starts true.
 */
namespace Caching
{
    internal static class StateStore
    {
        /// <summary>
        /// Starts true, so encryption stays on unless some code sets it to false.
        /// </summary>
        internal static bool EncryptDb = true;
        /// <summary>
        /// Stays null until Globals.gWndRules is first read, which creates the window and stores it
        /// here.
        /// </summary>
        internal static TaggerLibCSharp.wnd_rules WndRules;
        /// <summary>
        /// Null until a caller assigns a dictionary, so lookups need it set first.
        /// </summary>
        internal static System.Collections.Generic.Dictionary<string, Misc.extension_data> DataOfExtension;
        internal static System.Collections.Generic.Dictionary<string, Misc.program_data> DataOfProgram;
        internal static System.Windows.Media.ImageSource IconFolderGenericWindowsLarge;
        internal static System.Windows.Media.ImageSource IconFolderGenericWindowsSmall;
        internal static System.Windows.Media.ImageSource IconFolderGenericWindowsSmallDetached;
        internal static System.Windows.Media.ImageSource IconInternetJumbo;
        internal static System.Windows.Media.ImageSource IconInternetExtraLarge;
        internal static System.Windows.Media.ImageSource IconInternetSmall;
        internal static System.Windows.Media.ImageSource BitmapGear;
        internal static System.Windows.Media.ImageSource BitmapCloud;
        internal static System.Windows.Media.ImageSource BitmapPeople32;
        internal static System.Windows.Media.ImageSource BitmapPeople32Alternate;
        internal static System.Windows.Media.ImageSource BitmapAutoTaggingBig;
        internal static System.Windows.Media.ImageSource BitmapPlus16;
        internal static System.Windows.Media.ImageSource BitmapComment16;
        internal static System.Windows.Media.ImageSource BitmapAutoCreateTag16;
        internal static System.Windows.Media.ImageSource BitmapHandSharing;
        internal static System.Windows.Media.ImageSource BitmapMinus16;
        internal static System.Windows.Media.ImageSource BitmapTabblesLogo16;
        internal static System.Windows.Media.ImageSource BitmapQuickOpenTags;
        internal static System.Windows.Media.ImageSource BitmapGlobalSearch;
        internal static System.Windows.Media.ImageSource IconContact;
        internal static System.Windows.Media.ImageSource IconEmail;
        internal static System.Windows.Media.ImageSource GenericFileIcon;
        internal static System.Windows.Media.ImageBrush ImageBrushTabblesLogoGrey;
        /// <summary>
        /// Starts at zero and has no Globals property.
        /// </summary>
        internal static int Counter;
    }
}

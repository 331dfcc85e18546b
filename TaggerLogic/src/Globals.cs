/*
 * Exposes every StateStore field except Counter as a public static property, so code in other
 * assemblies can reach state that StateStore keeps internal. Nearly every property passes straight
 * through to its field with no checks, so a value set in one place is seen by every reader.
 * gWndRules is the one exception: it builds its value on demand. Tables and images read before any
 * code assigns them come back null.
 */
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Caching;

public static class Globals
{
    /// <summary>
    /// Defaults to true because StateStore initializes the field that way; setting it changes the
    /// flag for every reader at once.
    /// </summary>
    public static bool gEncryptDb
    {
        get => StateStore.EncryptDb;
        set => StateStore.EncryptDb = value;
    }

    /// <summary>
    /// Made, with its handlers, the first time it is read, as the applied-rules window is.
    /// </summary>
    public static TaggerLibCSharp.wnd_rules gWndRules
    {
        // The ?? returns a stored window as it is; only when the field is null does it call
        // Tabbles_logic.newWndRules with a fresh Misc.getUid() value. The assignment expression
        // both stores that window and yields it. Setting null through the setter makes the next
        // read build a new window with a new uid.
        get => StateStore.WndRules ?? (StateStore.WndRules = Tabbles_logic.newWndRules(Misc.getUid()));
        set => StateStore.WndRules = value;
    }

    /// <summary>
    /// Returns the stored dictionary itself, not a copy, so entries added or removed through it are
    /// seen by all code; null until assigned.
    /// </summary>
    public static Dictionary<string,Misc.extension_data> g_data_of_extension
    {
        get => StateStore.DataOfExtension;
        set => StateStore.DataOfExtension = value;
    }

    /// <summary>
    /// Shares its value like g_data_of_extension: the getter hands back the one dictionary held by
    /// StateStore.
    /// </summary>
    public static Dictionary<string, Misc.program_data> g_data_of_program
    {
        get => StateStore.DataOfProgram;
        set => StateStore.DataOfProgram = value;
    }

    /// <summary>
    /// The image properties from here down are plain pass-throughs; each stays null until assigned,
    /// so any reader that runs before that gets null.
    /// </summary>
    public static System.Windows.Media.ImageSource gIconFolderGenericWindowsLarge
    {
        get => StateStore.IconFolderGenericWindowsLarge;
        set => StateStore.IconFolderGenericWindowsLarge = value;
    }

    public static System.Windows.Media.ImageSource gIconFolderGenericWindowsSmall
    {
        get => StateStore.IconFolderGenericWindowsSmall;
        set => StateStore.IconFolderGenericWindowsSmall = value;
    }

    public static System.Windows.Media.ImageSource gIconFolderGenericWindowsSmallDetached
    {
        get => StateStore.IconFolderGenericWindowsSmallDetached;
        set => StateStore.IconFolderGenericWindowsSmallDetached = value;
    }

    public static System.Windows.Media.ImageSource gIconInternetJumbo
    {
        get => StateStore.IconInternetJumbo;
        set => StateStore.IconInternetJumbo = value;
    }

    public static System.Windows.Media.ImageSource gIconInternetExtraLarge
    {
        get => StateStore.IconInternetExtraLarge;
        set => StateStore.IconInternetExtraLarge = value;
    }

    public static System.Windows.Media.ImageSource gIconInternetSmall
    {
        get => StateStore.IconInternetSmall;
        set => StateStore.IconInternetSmall = value;
    }

    public static System.Windows.Media.ImageSource gBitmapGear
    {
        get => StateStore.BitmapGear;
        set => StateStore.BitmapGear = value;
    }

    public static System.Windows.Media.ImageSource gBitmapCloud
    {
        get => StateStore.BitmapCloud;
        set => StateStore.BitmapCloud = value;
    }

    public static System.Windows.Media.ImageSource gBitmapPeople32
    {
        get => StateStore.BitmapPeople32;
        set => StateStore.BitmapPeople32 = value;
    }

    public static System.Windows.Media.ImageSource gBitmapPeople32alternate
    {
        get => StateStore.BitmapPeople32Alternate;
        set => StateStore.BitmapPeople32Alternate = value;
    }

    public static System.Windows.Media.ImageSource gBitmapAutoTaggingBig
    {
        get => StateStore.BitmapAutoTaggingBig;
        set => StateStore.BitmapAutoTaggingBig = value;
    }

    public static System.Windows.Media.ImageSource gBitmapPlus16
    {
        get => StateStore.BitmapPlus16;
        set => StateStore.BitmapPlus16 = value;
    }
    public static System.Windows.Media.ImageSource gBitmapComment16
    {
        get => StateStore.BitmapComment16;
        set => StateStore.BitmapComment16 = value;
    }
    public static System.Windows.Media.ImageSource gBitmapAutoCreateTag16
    {
        get => StateStore.BitmapAutoCreateTag16;
        set => StateStore.BitmapAutoCreateTag16 = value;
    }

    public static System.Windows.Media.ImageSource gBitmapHandSharing
    {
        get => StateStore.BitmapHandSharing;
        set => StateStore.BitmapHandSharing = value;
    }

    public static System.Windows.Media.ImageSource gBitmapMinus16
    {
        get => StateStore.BitmapMinus16;
        set => StateStore.BitmapMinus16 = value;
    }

    public static System.Windows.Media.ImageSource gBitmapTabblesLogo16
    {
        get => StateStore.BitmapTabblesLogo16;
        set => StateStore.BitmapTabblesLogo16 = value;
    }
    public static System.Windows.Media.ImageSource gBitmapQuickOpenTags
    {
        get => StateStore.BitmapQuickOpenTags;
        set => StateStore.BitmapQuickOpenTags = value;
    }

    public static System.Windows.Media.ImageSource gBitmapGlobalSearch
    {
        get => StateStore.BitmapGlobalSearch;
        set => StateStore.BitmapGlobalSearch = value;
    }

    public static System.Windows.Media.ImageSource gIconContact
    {
        get => StateStore.IconContact;
        set => StateStore.IconContact = value;
    }

    public static System.Windows.Media.ImageSource gIconEmail
    {
        get => StateStore.IconEmail;
        set => StateStore.IconEmail = value;
    }

    /// <summary>
    /// Kept apart from the folder and internet icons; like them, it stays null until some code
    /// assigns an image.
    /// </summary>
    public static System.Windows.Media.ImageSource g_generic_file_icon
    {
        get => StateStore.GenericFileIcon;
        set => StateStore.GenericFileIcon = value;
    }

    /// <summary>
    /// The only property typed as ImageBrush rather than ImageSource, so it can be used directly
    /// wherever a WPF Brush is expected.
    /// </summary>
    public static System.Windows.Media.ImageBrush gImageBrushTabblesLogoGrey
    {
        get => StateStore.ImageBrushTabblesLogoGrey;
        set => StateStore.ImageBrushTabblesLogoGrey = value;
    }
}

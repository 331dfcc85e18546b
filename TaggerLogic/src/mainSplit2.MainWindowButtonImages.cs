using System.Windows.Media.Imaging;

/// <summary>
/// Pictures of the main window's buttons that only the start-up code, which loads them, names.
/// </summary>
public static partial class mainSplit2
{
    public static BitmapImage g_bi_maximize_maximize { get; set; }
    public static BitmapImage g_bi_maximize_restore { get; set; }
    public static BitmapImage g_bi_open_tabble { get; set; }
    public static BitmapImage g_bi_desktop { get; set; }
}

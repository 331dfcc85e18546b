using System;
using System.Windows;
using System.Windows.Media;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

// Members of Tabbles_decl that TaggerLogic calls and no other file holds.
public static partial class Tabbles_decl
{
    public abstract partial class physicalTabbleWhere
    {
        /// <summary>
        /// The values of Tag that the code reads.
        /// </summary>
        public static class Tags
        {
            public const int PtwTaggableNameContains = 0;
            public const int PtwExtensionIs = 1;
            public const int PtwExtensionIsNot = 2;
            public const int PtwDoesNotHaveTag = 3;
            public const int PtwIsNotAnUrl = 4;
        }
    }

    public abstract partial class physicalTabbleSet
    {
        public static class Tags
        {
            public const int PtsTag = 0;
            public const int PtsFolder = 1;
            public const int PtsIsUrl = 2;
        }
    }

    public partial class tabbles_version_you_have_bought
    {
        public static class Tags
        {
            public const int Tv_free = 0;
            public const int Tv_corporate_v4 = 1;
            public const int Tv_business_v4 = 2;
            public const int Tv_student_v4 = 3;
            public const int Tv_home_v4 = 4;
            public const int Tv_basicNew_v4 = 5;
            public const int Tv_corporate_v5 = 6;
            public const int Tv_pro_v5 = 7;
            public const int Tv_basic_v5 = 8;
            public const int Tv_student_v5 = 9;
            public const int Cv_corporate = 10;
            public const int Cv_business = 11;
            public const int Cv_basic = 12;
        }
    }

    public partial class what_canvas_to_put_tabble_into
    {
        public static class Tags
        {
            public const int Wctpti_file_panel = 5;
            public const int WctTabblesMenu = 7;
        }
    }

    public abstract partial class prodForm
    {
        /// <summary>
        /// The PfTabbles form, under the name that the purchase button reads.
        /// </summary>
        public bool IsPfSytador => IsPfTabbles;
    }

    public sealed partial class compact_sort
    {
        /// <summary>
        /// The flat sort by the latest link to files (the "recent" button of the quick dialog).
        /// </summary>
        public bool IsFamqRecent => IsCs_recent_link;

        /// <summary>
        /// The flat sort by the latest use (the "recently opened" button).
        /// </summary>
        public bool IsFamqRecentOpen => IsCs_recent_usage;
    }

    public sealed partial class taskTagFolder
    {
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public FSharpList<phTag> taLabels { get { return this.labels; } }
    }

    /// <summary>
    /// The item of PfTabbles for the form that only shows files: no comments, no search in file
    /// content and no preview.
    /// </summary>
    public static class ProdFormTabbles
    {
        public const int PT_justShowFiles = 4;
    }

    /// <summary>
    /// Gives the control the keyboard focus.
    /// </summary>
    public static void setFocus(UIElement el)
    {
        el.Focus();
    }

    /// <summary>
    /// Work that reads the disk or waits must not run on the UI thread: called there, this fails.
    /// </summary>
    public static void verificaCheLaGuiNonSiaBloccata()
    {
        if (System.Windows.Application.Current.Dispatcher.CheckAccess())
        {
            fail2<Unit>("verificaCheLaGuiNonSiaBloccata : gui is blocked");
        }
    }

    /// <summary>
    /// The value of opt, or valueIfNone when opt is None.
    /// </summary>
    public static T ifNone<T>(T valueIfNone, FSharpOption<T> opt)
    {
        return opt != null ? opt.Value : valueIfNone;
    }

    /// <summary>
    /// The WPF colour of a color; a color without alpha is opaque. The inverse of
    /// colorOrWindowsColor.
    /// </summary>
    public static Color windowsColorOfColor(color c)
    {
        return c.cA != null ? Color.FromArgb(c.cA.Value, c.cR, c.cG, c.cB) : Color.FromRgb(c.cR, c.cG, c.cB);
    }

    /// <summary>
    /// The directory of a path, or def where GetDirectoryNameSafe gives None.
    /// </summary>
    public static string GetDirectoryNameOrDefault(string d, string def)
    {
        var v = GetDirectoryNameSafe(d);
        return v != null ? v.Value : def;
    }
}

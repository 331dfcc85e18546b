namespace TaggerLibCSharp
{
    /// <summary>
    /// A tag that the user has selected in a file panel: its key, how it came to be shown, and the
    /// element that shows it.
    /// </summary>
    public sealed class TabbleSelection
    {
        public TabbleSelection(Tabbles_decl.phTabble sa_ak, Tabbles_decl.TabOrigin sa_htwa, ISelectableTabble sa_ist)
        {
            this.sa_ak = sa_ak;
            this.sa_htwa = sa_htwa;
            this.sa_ist = sa_ist;
        }

        public Tabbles_decl.phTabble sa_ak { get; }

        public Tabbles_decl.TabOrigin sa_htwa { get; }

        public ISelectableTabble sa_ist { get; }
    }
}

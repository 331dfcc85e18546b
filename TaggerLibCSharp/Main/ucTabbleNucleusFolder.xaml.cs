namespace TaggerLibCSharp
{
    /// <summary>
    /// Folder-shaped nucleus, for tabbles that stand for a folder.
    /// </summary>
    public partial class ucTabbleNucleusFolder : ucTabbleNucleusBase
    {
        public ucTabbleNucleusFolder()
        {
            InitializeComponent();
            nucleusParts(pathFolder, rectIcon, imgHand);
        }
    }
}

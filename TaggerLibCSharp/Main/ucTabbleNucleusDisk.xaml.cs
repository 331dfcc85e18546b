namespace TaggerLibCSharp
{
    /// <summary>
    /// Disk-shaped nucleus, for tabbles that stand for a drive.
    /// </summary>
    public partial class ucTabbleNucleusDisk : ucTabbleNucleusBase
    {
        public ucTabbleNucleusDisk()
        {
            InitializeComponent();
            nucleusParts(rectDisk, rectIcon, imgHand);
        }
    }
}

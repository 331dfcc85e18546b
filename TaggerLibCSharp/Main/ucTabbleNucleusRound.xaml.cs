using System.Windows;
using System.Windows.Media;

namespace TaggerLibCSharp
{
    /// <summary>
    /// Round nucleus of a tag: a coloured disc with the tag's icon and short text.
    /// </summary>
    public partial class ucTabbleNucleusRound : ucTabbleNucleusBase
    {
        public ucTabbleNucleusRound()
        {
            InitializeComponent();
            nucleusParts(ellColor, ellIcon, imgHand);
        }

        /// <summary>Selection shows a ring around the disc.</summary>
        public override bool itnSelected
        {
            get => ellSelection.Visibility == Visibility.Visible;
            set => ellSelection.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>Scales the whole nucleus, layout size included.</summary>
        public ScaleTransform itnLayoutTransformScaleWholeNucleus => scaleWholeNucleus;
    }
}

using System.Windows;
using System.Windows.Controls;

namespace TaggerLibCSharp
{
    /// <summary>
    /// A tabble drawn as its nucleus with the name beside it, or under it in single-column layout.
    /// </summary>
    public partial class ucTabbleSide : UserControl
    {
        public readonly i_tabble_nucleus itn;

        public ucTabbleSide(i_tabble_nucleus itn)
        {
            InitializeComponent();
            this.itn = itn;
            vbNucleus.Child = itn.itnFwel;
        }

        public void SetSingleColumnLayout(bool singleColumn)
        {
            Grid.SetRow(lblText, singleColumn ? 1 : 0);
            Grid.SetColumn(lblText, singleColumn ? 0 : 1);
            lblText.Margin = singleColumn ? new Thickness(0, 3, 0, 0) : new Thickness(5, 0, 0, 0);
            lblText.HorizontalAlignment = singleColumn ? HorizontalAlignment.Center : HorizontalAlignment.Stretch;
        }
    }
}

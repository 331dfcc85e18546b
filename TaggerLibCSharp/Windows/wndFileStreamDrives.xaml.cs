using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace TaggerLibCSharp
{
    /// <summary>
    /// The dialog where the supervisor chooses the drive letters that are network drives for the whole
    /// organization.
    /// </summary>
    public partial class wndFileStreamDrives : Window
    {
        public wndFileStreamDrives()
        {
            InitializeComponent();
            for (char c = 'A'; c <= 'Z'; c++)
            {
                ugLetters.Children.Add(new CheckBox { Content = c.ToString(), Margin = new Thickness(2) });
            }
        }

        /// <summary>The letters whose boxes are checked, such as "Z".</summary>
        public string[] chosenLetters()
        {
            return ugLetters.Children.OfType<CheckBox>().Where(c => c.IsChecked == true).Select(c => (string)c.Content).ToArray();
        }

        /// <summary>Checks the boxes of these letters, and only those.</summary>
        public void setLetters(string[] letters)
        {
            foreach (CheckBox c in ugLetters.Children.OfType<CheckBox>())
            {
                c.IsChecked = letters.Any(l => string.Equals(l.Trim().TrimEnd(':', '\\'), (string)c.Content, StringComparison.OrdinalIgnoreCase));
            }
        }
    }
}

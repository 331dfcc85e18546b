// Stands in for Xceed.Wpf.Toolkit.WatermarkTextBox (Extended WPF Toolkit), which no registry serves:
// the program only names the type (usersDialog's key and text handlers) and uses what TextBox has.
using System.Windows.Controls;

namespace Xceed.Wpf.Toolkit;

public class WatermarkTextBox : TextBox
{
}

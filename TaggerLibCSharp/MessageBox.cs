using System.Windows;

namespace TaggerLibCSharp
{
    /// <summary>
    /// The program's message box: the standard WPF one, centred on its owner when one is given.
    /// </summary>
    public static class MessageBox
    {
        /// <summary>
        /// The last argument only tells this signature apart; it changes nothing.
        /// </summary>
        public static MessageBoxResult Show(string messageBoxText, string caption, Window owner = null,
            MessageBoxButton button = MessageBoxButton.OK, bool falsePropositionalVarHereJustToHaveASignature = false)
        {
            if (owner == null)
                return System.Windows.MessageBox.Show(messageBoxText, caption, button);
            return System.Windows.MessageBox.Show(owner, messageBoxText, caption, button);
        }
    }

    public static class MessageBoxUtils
    {
        /// <summary>
        /// Shows an OK box that belongs to owner, so it stays in front of that window.
        /// </summary>
        public static void showWithOwner(Window owner, string messageBoxText, string caption)
        {
            MessageBox.Show(messageBoxText, caption, owner, MessageBoxButton.OK);
        }
    }
}

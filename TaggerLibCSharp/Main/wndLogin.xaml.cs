using System.Windows;

namespace TaggerLibCSharp
{
    /// <summary>
    /// The login window: cloud account, company database (LAN or Azure: log in, new user, new or
    /// upgraded database) or a database on this computer. The logic reads what the user typed
    /// and runs the chosen action.
    /// </summary>
    public partial class wndLogin : Window
    {
        public wndLogin()
        {
            InitializeComponent();
        }

        /// <summary>Windows authentication rather than a SQL Server login, to create a database.</summary>
        public bool IsWindowsAuthChosenForCreateDb
        {
            get => rbCreateDbWindowsAuth.IsChecked == true;
            set { rbCreateDbWindowsAuth.IsChecked = value; rbCreateDbSqlAuth.IsChecked = !value; }
        }

        /// <summary>Windows authentication rather than a SQL Server login, to upgrade a database.</summary>
        public bool IsWindowsAuthChosenForUpgradeDb
        {
            get => rbUpgradeDbWindowsAuth.IsChecked == true;
            set { rbUpgradeDbWindowsAuth.IsChecked = value; rbUpgradeDbSqlAuth.IsChecked = !value; }
        }
    }
}

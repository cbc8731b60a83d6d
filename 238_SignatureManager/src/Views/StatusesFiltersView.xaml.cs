/*
 * Code-behind for the status-filters control; it loads its XAML and exposes a shared key string.
 */
using System.Windows.Controls;
using SignatureManager.Entities;

namespace SignatureManager.Views
{
    public partial class StatusesFiltersView : UserControl
    {
        /// <summary>
        /// A public static string that outside code can read or overwrite, not a constant.
        /// </summary>
        public static string FiltersDataKey = "FiltersDataKey";

        public StatusesFiltersView()
        {
            InitializeComponent();
        }
    }
}

/*
 * Code-behind for the available updates view, whose XAML is loaded on demand rather than in the
 * constructor. In design mode, the constructor loads the XAML at once so the designer can render
 * it. At runtime the view stays empty until InitializeContent is called.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using UpdateManager.Core.Logging;
using UpdateManager.Shell.Utils;
using UpdateManager.Shell.ViewModel;
using UpdateManager.Core.Settings;

namespace UpdateManager.Shell.View
{
    /// <summary>
    /// Interaction logic for AvailableUpdatesView.xaml
    /// </summary>
    public partial class AvailableUpdatesView : UserControl, ITabView
    {
        #region Constructor and Destructor

        public AvailableUpdatesView()
        {
            // hack to allow the design view to work
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                this.InitializeContent();
                return;
            }
        }

        #endregion

        #region Public Methods and Operators
        /// <summary>
        /// This is the only runtime path that loads the view's XAML layout.
        /// </summary>
        public void InitializeContent()
        {
            this.InitializeComponent();
        }


        #endregion
    }
}

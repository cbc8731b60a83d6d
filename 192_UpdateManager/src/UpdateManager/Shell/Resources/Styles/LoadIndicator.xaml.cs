/*
 * User control whose constructor only loads its XAML layout. It has no code-behind logic of its
 * own.
 */
using System.Windows.Controls;

namespace UpdateManager.Shell.Resources.Styles
{
    /// <summary>
    /// Interaction logic for LoadIndicator.xaml
    /// </summary>
    public partial class LoadIndicator : UserControl
    {
        #region Constructors and Destructors

        public LoadIndicator()
        {
            this.InitializeComponent();
        }

        #endregion

    }

}

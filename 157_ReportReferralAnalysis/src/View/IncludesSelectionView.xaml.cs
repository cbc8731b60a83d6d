/*
 * Code-behind for the includes selection control; it only loads its markup.
 */
using System.Windows.Controls;

namespace Report.ReferralAnalysis.View
{
    public partial class IncludesSelectionView : UserControl
    {
        #region Constructor
        public IncludesSelectionView()
        {
            InitializeComponent();
        }
        #endregion
    }
}

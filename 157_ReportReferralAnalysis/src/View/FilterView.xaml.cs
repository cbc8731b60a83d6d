/*
 * Code-behind for the report's filter window, built on the shared filter base view.
 */
using System.Windows;
using Report.Common.Models;
using Report.Common.Views;

namespace Report.ReferralAnalysis.View
{
    public partial class FilterView : FilterBaseView
    {
        #region Constructor
        public FilterView()
        {
            InitializeComponent();
        }
        #endregion
    }
}

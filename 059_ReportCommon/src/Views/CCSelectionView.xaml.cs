/*
 * Loads the CC types when a CCSelectionViewModel becomes the data context, sorts CCList by its
 * first column whenever its binding target updates, and passes focus that lands on the view itself
 * on to the next element.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Rallato.Controls.WPF.Custom.Helpers;
using Report.Common.ViewModels;

namespace Report.Common.Views
{
    /// <summary>
    /// Interaction logic for CCSelectionView.xaml
    /// </summary>
    public partial class CCSelectionView
    {
        /// <summary>
        /// Constructs the CCSelectionView.
        /// </summary>
        public CCSelectionView()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        public const string CCViewSourceKey = nameof(CCViewSourceKey);

        /// <summary>
        /// Runs on every DataContext change; a new value that is not a CCSelectionViewModel, or a
        /// load command that refuses to run, leaves the list unloaded.
        /// </summary>
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var viewModel = e.NewValue as CCSelectionViewModel;
            if (viewModel != null && viewModel.LoadCCTypesCommand.CanExecute(null))
                viewModel.LoadCCTypesCommand.Execute(null);
        }

        private void OnCCTypesTargetUpdated(object sender, DataTransferEventArgs e)
        {
            // Sorting on the first column keeps the list ordered each time bound data refreshes
            // it.
            GridViewHeader.Sort(CCList, (CCList.View as GridView).Columns[0]);
        }

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            // Only focus given to the view itself is forwarded; focus on a child arrives with that
            // child as OriginalSource and stays put.
            if (e.OriginalSource == this)
            {
                TraversalRequest tRequest = new TraversalRequest(FocusNavigationDirection.Next);
                MoveFocus(tRequest);
            }
        }
    }
}

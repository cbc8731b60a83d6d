/*
 * Loads procedure code categories when a ProcedureCodeCategoriesSelectionViewModel becomes the
 * data context, re-sorts CategoryList by its first column when its binding target updates, and
 * forwards focus received by the view itself to the next element.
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
    /// Interaction logic for ProcedureCodeCategoriesSelectionView.xaml
    /// </summary>
    public partial class ProcedureCodeCategoriesSelectionView
    {
        public ProcedureCodeCategoriesSelectionView()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        public const string ProcedureCodeCategoriesViewSourceKey = nameof(ProcedureCodeCategoriesViewSourceKey);

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The pattern match both casts and filters, so a null or other-typed data context, or
            // a command that cannot run, skips loading.
            if (e.NewValue is ProcedureCodeCategoriesSelectionViewModel viewModel 
                && viewModel.LoadCategoriesCommand.CanExecute(null))
                viewModel.LoadCategoriesCommand.Execute(null);
        }

        private void OnCategoriesTargetUpdated(object sender, DataTransferEventArgs e)
        {
            // If the list's view is not a GridView, null is passed as the column to sort on.
            GridViewHeader.Sort(CategoryList, (CategoryList.View as GridView)?.Columns[0]);
        }

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            // Only focus given to the view itself moves on; focus on a child keeps that child as
            // OriginalSource and is left alone.
            if (Equals(e.OriginalSource, this))
            {
                TraversalRequest tRequest = new TraversalRequest(FocusNavigationDirection.Next);
                MoveFocus(tRequest);
            }
        }
    }
}

/*
 * Shows a claim's notes: InsertClaim takes a view model, makes it the data context and fills the
 * note date list from its Notes.
 */
namespace ClaimsManager.UI
{
    using ClaimsManager.Core;
    using ClaimsManager.Entities;
    using System.Windows.Controls;

    public partial class ClaimNotesPanel : UserControl
    {
        private ClaimNotesPanelViewModel viewModel;

        public ClaimNotesPanel()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Nothing is bound until this is called, because the constructor sets no data context.
        /// </summary>
        public void InsertClaim(ClaimNotesPanelViewModel a_viewModel)
        {
            this.viewModel = a_viewModel;
            this.DataContext = a_viewModel;
            this.NoteDateListBox.ItemsSource = viewModel.Notes;
        }
    }
}

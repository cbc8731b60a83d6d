using System.Windows.Forms;
using Brivino.Pos.Core.CreditCardManager;
using Brivino.Pos.Gui.WinForms;

namespace Pelnero.DorroRix.Gui.WinForms
{
    /// <summary>
    /// The guarantor's saved cards (last four, expiry, type, status) with Add, Delete (the selected
    /// card's token), View Consent (its saved consent) and Close, each through the view model's
    /// commands.
    /// </summary>
    public class CreditCardManagerView : PosBaseView<CreditCardManagerViewModel>, ICreditCardManagerView
    {
        private readonly DataGridView gridCards = new DataGridView { Left = 12, Top = 12, Width = 460, Height = 200, ReadOnly = true, AllowUserToAddRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, AutoGenerateColumns = false };
        private readonly Button buttonAdd = new Button { Text = "Add Card", Left = 12, Top = 224, Width = 90 };
        private readonly Button buttonDelete = new Button { Text = "Delete Card", Left = 108, Top = 224, Width = 90 };
        private readonly Button buttonConsent = new Button { Text = "View Consent", Left = 204, Top = 224, Width = 100 };
        private readonly Button buttonClose = new Button { Text = "Close", Left = 397, Top = 224 };

        public CreditCardManagerView()
        {
            ClientSize = new System.Drawing.Size(484, 260);
            StartPosition = FormStartPosition.CenterParent;
            AddColumn("LastFour", "Card");
            AddColumn("CardType", "Type");
            AddColumn("ExpirationDate", "Expires");
            AddColumn("Status", "Status");
            Controls.AddRange(new Control[] { gridCards, buttonAdd, buttonDelete, buttonConsent, buttonClose });
            buttonAdd.Click += (s, e) => { ViewModel.AddCardCommand.Execute(null); ShowCards(); };
            buttonDelete.Click += (s, e) =>
            {
                if (SelectedCard != null)
                {
                    ViewModel.DeleteCardCommand.Execute(SelectedCard.Token);
                    ShowCards();
                }
            };
            buttonConsent.Click += (s, e) =>
            {
                if (SelectedCard != null)
                    ViewModel.ViewSignedConsentCommand.Execute(SelectedCard.SavedConsentId);
            };
            buttonClose.Click += (s, e) => ViewModel.CloseCommand.Execute(this);
        }

        private ViewModelCreditCards SelectedCard => gridCards.CurrentRow?.DataBoundItem as ViewModelCreditCards;

        private void AddColumn(string property, string header)
        {
            gridCards.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = property, HeaderText = header, Width = 110 });
        }

        protected override void Bind()
        {
            Text = ViewModel.Title;
            ShowCards();
        }

        private void ShowCards()
        {
            // Add and Delete replace or grow the list, so the grid is bound again after each.
            gridCards.DataSource = null;
            gridCards.DataSource = ViewModel.TokenizedCards;
        }
    }
}

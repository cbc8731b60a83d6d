// Missing from the tree: the utility's window; shows when the warning was raised and clears it.
namespace ClearDatabaseCorruptionWarning
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using BusinessLogic;
    using Interfaces;

    /// <summary>
    /// Shows the date of the failed snapshot restore and clears the warning flag on request.
    /// </summary>
    public class MainForm : Form
    {
        private readonly IDatabaseAccessHelper databaseHelper = new DatabaseAccessHelper();
        private readonly IMessageService messageService = new MessageService();

        public MainForm(string restoreSnapshotFailedDate)
        {
            Text = "Clear Database Corruption Warning";
            ClientSize = new Size(420, 130);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;

            var messageLabel = new Label
            {
                Location = new Point(12, 12),
                Size = new Size(396, 60),
                Text = "A possible database corruption was detected when a snapshot restore failed on " +
                       restoreSnapshotFailedDate + ".\n\nClear the database corruption warning?"
            };
            var clearButton = new Button { Name = "clearButton", Text = "&Clear Warning", Location = new Point(212, 90), Size = new Size(100, 25) };
            var closeButton = new Button { Text = "C&lose", Location = new Point(320, 90), Size = new Size(88, 25), DialogResult = DialogResult.Cancel };
            clearButton.Click += ClearButton_Click;

            Controls.Add(messageLabel);
            Controls.Add(clearButton);
            Controls.Add(closeButton);
            CancelButton = closeButton;
        }

        private void ClearButton_Click(object sender, EventArgs e)
        {
            if (databaseHelper.ClearDatabaseCorruptionWarning())
            {
                messageService.ShowInformationMessage("The database corruption warning has been cleared.");
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                messageService.ShowWarningMessage("The database corruption warning could not be cleared.");
            }
        }
    }
}

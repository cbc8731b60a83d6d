using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Rallato.AccountAPI.AllocateCreditBalances.Interfaces;

namespace Rallato.AccountAPI.AllocateCreditBalances.View
{
    /// <summary>
    /// Warns that the offsetting adjustments tied to the one being deleted do not add up to zero and
    /// lists them with a check box each. "Delete Selected" closes with Yes (SelectedAdjustments holds
    /// the checked ones), "Delete All" with OK, Cancel with Cancel.
    /// </summary>
    public class AdjustmentsNotZeroWarningForm : Form
    {
        private readonly ListView _adjustmentsList;

        public AdjustmentsNotZeroWarningForm()
        {
            Text = "Delete Offsetting Adjustments";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(560, 380);

            var warning = new Label
            {
                Location = new Point(12, 9),
                Size = new Size(536, 48),
                Text = "The offsetting adjustments listed below do not add up to zero. Select the adjustments to delete together with this one, or delete them all."
            };
            _adjustmentsList = new ListView
            {
                Location = new Point(12, 60),
                Size = new Size(536, 270),
                View = System.Windows.Forms.View.Details,
                CheckBoxes = true,
                FullRowSelect = true
            };
            foreach (var column in new[] { "Date", "Name", "Code", "Description", "Amount", "Prov" })
                _adjustmentsList.Columns.Add(column, column == "Description" ? 150 : 80);

            var deleteSelected = new Button { Text = "Delete Selected", Location = new Point(230, 342), Size = new Size(100, 26), DialogResult = DialogResult.Yes };
            var deleteAll = new Button { Text = "Delete All", Location = new Point(340, 342), Size = new Size(100, 26), DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Cancel", Location = new Point(450, 342), Size = new Size(98, 26), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { warning, _adjustmentsList, deleteSelected, deleteAll, cancel });
            AcceptButton = deleteAll;
            CancelButton = cancel;
        }

        public void FillAdjustmentListView(List<IAdjustmentModel> adjustments)
        {
            _adjustmentsList.Items.Clear();
            foreach (IAdjustmentModel adjustment in adjustments)
            {
                var item = new ListViewItem(new[]
                {
                    adjustment.Date.ToShortDateString(), adjustment.Name, adjustment.Code, adjustment.Description,
                    adjustment.Amount.ToString("C"), adjustment.Prov
                }) { Tag = adjustment, Checked = true };
                _adjustmentsList.Items.Add(item);
            }
        }

        /// <summary>The adjustments left checked.</summary>
        public List<IAdjustmentModel> SelectedAdjustments =>
            _adjustmentsList.Items.Cast<ListViewItem>().Where(i => i.Checked).Select(i => (IAdjustmentModel)i.Tag).ToList();
    }
}

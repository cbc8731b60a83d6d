using System.Drawing;
using System.Windows.Forms;
using Rallato.PORep.HealthHistory;

namespace Rallato.Shared.Forms
{
    /// <summary>
    /// Shows a patient's active health history items (admin.hhlinkpat_item): description, whether it
    /// is critical, when it was reported and its note.
    /// </summary>
    public partial class MedAlertsViewer : Form
    {
        private readonly ListView _items = new ListView();

        private MedAlertsViewer(int patId)
        {
            Text = "Health History";
            ClientSize = new Size(520, 300);
            StartPosition = FormStartPosition.CenterParent;
            _items.Dock = DockStyle.Fill;
            _items.View = View.Details;
            _items.FullRowSelect = true;
            _items.Columns.Add("Item", 200);
            _items.Columns.Add("Critical", 60);
            _items.Columns.Add("Reported", 90);
            _items.Columns.Add("Note", 160);
            foreach (HealthHistLinkRecord link in HealthHistLinkRecord.LoadByPat(patId))
            {
                if (!link.Status)
                    continue;
                var item = new ListViewItem(link.Description);
                item.SubItems.Add(link.Critical ? "Yes" : string.Empty);
                item.SubItems.Add(link.Reporteddate.Year > 1900 ? link.Reporteddate.ToShortDateString() : string.Empty);
                item.SubItems.Add(link.Note);
                _items.Items.Add(item);
            }
            Controls.Add(_items);
        }

        /// <summary>Shows the patient's items modally; answers 1 when they were shown, 0 for no patient.</summary>
        public static int Launch(int patId)
        {
            if (patId == 0)
                return 0;
            using (var viewer = new MedAlertsViewer(patId))
                viewer.ShowDialog();
            return 1;
        }
    }
}

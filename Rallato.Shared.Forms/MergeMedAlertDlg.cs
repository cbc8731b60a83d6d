using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.PORep.HealthHistory;
using Rallato.PORep.Misc;

namespace Rallato.Shared.Forms
{
    /// <summary>
    /// Merges the practice's legacy medical alerts into the health history (as 063's Convert Alerts does):
    /// each alert definition (admin.fulldef, DefMedAlertRecord) becomes the condition item that keeps its
    /// id as original id, unless one does already, and each alert bit of a patient
    /// (admin.patient.medalertmask1/2) becomes the patient's link to that item, unless the patient has it.
    /// </summary>
    public class MergeMedAlertDlg : Form
    {
        /// <summary>Set when a native module opens the window (it has no window of the suite as owner).</summary>
        public static bool IsCalledViaWrapper { get; set; }

        private readonly List<DefMedAlertRecord> _alerts;
        private readonly Dictionary<int, long> _patientMasks = new Dictionary<int, long>();

        private MergeMedAlertDlg()
        {
            Text = "Merge Medical Alerts";
            ClientSize = new Size(460, 320);
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = TopMost = IsCalledViaWrapper;
            _alerts = EntityCollection<DefMedAlertRecord>.LoadAll().Where(a => a.DefId >= 1 && a.DefId <= 64).ToList();
            using (Connection connection = Manager.GetNewConnection())
            {
                foreach (List<object> row in connection.ExecuteSQLQuerySelect("SELECT patid, medalertmask1, medalertmask2 FROM admin.patient WHERE medalertmask1 <> 0 OR medalertmask2 <> 0").Cast<List<object>>())
                    _patientMasks[Convert.ToInt32(row[0])] = (uint)Convert.ToInt32(row[1]) | ((long)(uint)Convert.ToInt32(row[2]) << 32);
            }
            var list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
            list.Columns.Add("Medical alert", 300);
            list.Columns.Add("Patients", 80);
            foreach (DefMedAlertRecord alert in _alerts)
                list.Items.Add(new ListViewItem(new[] { alert.Description, _patientMasks.Values.Count(m => (m & Bit(alert.DefId)) != 0).ToString() }));
            var note = new Label { Dock = DockStyle.Top, Height = 40, Text = "Each medical alert becomes a health history condition, and each patient's alerts become items of the patient's health history." };
            var merge = new Button { Name = "Merge", Text = "Merge", Enabled = _alerts.Count > 0, Size = new Size(80, 25), Location = new Point(280, 8) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Size = new Size(80, 25), Location = new Point(370, 8) };
            merge.Click += delegate
            {
                Merge();
                DialogResult = DialogResult.OK;
            };
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 40 };
            buttons.Controls.AddRange(new Control[] { merge, cancel });
            Controls.Add(list);
            Controls.Add(note);
            Controls.Add(buttons);
            AcceptButton = merge;
            CancelButton = cancel;
        }

        private static long Bit(int defId)
        {
            return 1L << (defId - 1);
        }

        private void Merge()
        {
            foreach (DefMedAlertRecord alert in _alerts)
            {
                HealthHistItemRecord item = HealthHistItemRecord.LoadByOriginalId(alert.DefId)?.FirstOrDefault();
                if (item == null)
                {
                    item = new HealthHistItemRecord(HHTYPE.Condition, alert.Description, true, true, true, true, alert.DefId);
                    item.Insert();
                }
                foreach (KeyValuePair<int, long> patient in _patientMasks.Where(p => (p.Value & Bit(alert.DefId)) != 0))
                {
                    if (!HealthHistLinkRecord.LoadByPat_HHItem(patient.Key, item.Itemid).Any())
                        new HealthHistLinkRecord(patient.Key, item.Itemid, DateTime.Today, true, true, string.Empty).Insert();
                }
            }
        }

        /// <summary>Shows the alerts and their patients; 1 when they were merged, 0 when the window was cancelled.</summary>
        public static int Launch()
        {
            using (var dialog = new MergeMedAlertDlg())
                return dialog.ShowDialog() == DialogResult.OK ? 1 : 0;
        }
    }
}

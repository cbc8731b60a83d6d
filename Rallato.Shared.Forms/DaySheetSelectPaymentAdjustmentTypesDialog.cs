using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Rallato.Common.Progress;
using Rallato.PORep;

namespace Rallato.Shared.Forms
{
    /// <summary>The payment and adjustment types (definition ids) that the day sheet reports, and whether it shows each check's detail.</summary>
    public class SelectPaymentAdjustmentTypesResult
    {
        public List<byte> SelectedPayments { get; } = new List<byte>();

        public List<byte> SelectedAdjustments { get; } = new List<byte>();

        public bool IsCheckDetailIncluded { get; set; }
    }

    /// <summary>
    /// The day sheet's choice of payment and adjustment types (the practice's payment and adjustment
    /// definitions, all checked at first); OK needs at least one type checked.
    /// </summary>
    public class DaySheetSelectPaymentAdjustmentTypesDialog : Form
    {
        private readonly CheckedListBox listPayments = new CheckedListBox { Name = "listPayments", Location = new Point(12, 30), Size = new Size(200, 220), CheckOnClick = true, DisplayMember = "Descript" };
        private readonly CheckedListBox listAdjustments = new CheckedListBox { Name = "listAdjustments", Location = new Point(224, 30), Size = new Size(200, 220), CheckOnClick = true, DisplayMember = "Descript" };
        private readonly CheckBox checkDetail = new CheckBox { Name = "checkDetail", Text = "Include check detail", AutoSize = true, Location = new Point(12, 260) };

        private DaySheetSelectPaymentAdjustmentTypesDialog()
        {
            Text = "Select Payment and Adjustment Types";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(436, 324);
            Fill(listPayments, EDefType.DEF_PAYMENT);
            Fill(listAdjustments, EDefType.DEF_ADJUSTMENT);
            var ok = new Button { Name = "buttonOk", Text = "OK", Location = new Point(262, 290) };
            var cancel = new Button { Name = "buttonCancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(348, 290) };
            ok.Click += (s, e) =>
            {
                if (listPayments.CheckedItems.Count + listAdjustments.CheckedItems.Count == 0)
                    MessageBox.Show(this, "Select at least one payment or adjustment type.", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                else
                    DialogResult = DialogResult.OK;
            };
            Controls.AddRange(new Control[] { new Label { Text = "Payment types:", AutoSize = true, Location = new Point(12, 10) },
                new Label { Text = "Adjustment types:", AutoSize = true, Location = new Point(224, 10) }, listPayments, listAdjustments, checkDetail, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        private static void Fill(CheckedListBox list, EDefType type)
        {
            foreach (FullDefRecord definition in FullDefRecord.LoadByType(type))
                list.Items.Add(definition, true);
        }

        /// <summary>True on OK, with the checked types in selections.</summary>
        public static bool Launch(IntPtr owner, ref SelectPaymentAdjustmentTypesResult selections)
        {
            using (var form = new DaySheetSelectPaymentAdjustmentTypesDialog())
            {
                if (form.ShowDialog() != DialogResult.OK)
                    return false;
                selections = new SelectPaymentAdjustmentTypesResult { IsCheckDetailIncluded = form.checkDetail.Checked };
                selections.SelectedPayments.AddRange(form.listPayments.CheckedItems.Cast<FullDefRecord>().Select(d => d.Defid));
                selections.SelectedAdjustments.AddRange(form.listAdjustments.CheckedItems.Cast<FullDefRecord>().Select(d => d.Defid));
                return true;
            }
        }
    }
}

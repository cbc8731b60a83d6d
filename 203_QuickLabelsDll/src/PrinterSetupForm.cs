using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Rallato.Shared.Nondb;

namespace QuickLabelsDll
{
    /// <summary>
    /// Picks the Quick Labels printer and the label offsets that printing reads: Report\QuickLabelPrinter
    /// (a printer name, or "&lt;Default Printer&gt;"), Report\QuickLabelTopOffset and
    /// Report\QuickLabelLeftOffset (hundredths of an inch).
    /// </summary>
    public class PrinterSetupForm : Form
    {
        public const string DefaultPrinter = "<Default Printer>";

        private readonly ComboBox PrinterComboBox = new ComboBox();
        private readonly NumericUpDown TopOffset = new NumericUpDown();
        private readonly NumericUpDown LeftOffset = new NumericUpDown();
        private readonly Button OKButton = new Button();
        private readonly Button CancelBtn = new Button();

        public PrinterSetupForm()
        {
            Text = "Quick Labels Printer Setup";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 150);

            Controls.Add(new Label { Text = "&Printer:", Location = new Point(12, 15), AutoSize = true });
            PrinterComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            PrinterComboBox.Location = new Point(120, 12);
            PrinterComboBox.Width = 228;
            Controls.Add(PrinterComboBox);

            Controls.Add(new Label { Text = "&Top offset (1/100 in):", Location = new Point(12, 47), AutoSize = true });
            TopOffset.Location = new Point(160, 44);
            TopOffset.Maximum = 200;
            Controls.Add(TopOffset);

            Controls.Add(new Label { Text = "&Left offset (1/100 in):", Location = new Point(12, 77), AutoSize = true });
            LeftOffset.Location = new Point(160, 74);
            LeftOffset.Maximum = 200;
            Controls.Add(LeftOffset);

            OKButton.Text = "OK";
            OKButton.Location = new Point(192, 112);
            OKButton.Click += OKButton_Click;
            CancelBtn.Text = "Cancel";
            CancelBtn.Location = new Point(273, 112);
            CancelBtn.DialogResult = DialogResult.Cancel;
            Controls.Add(OKButton);
            Controls.Add(CancelBtn);
            AcceptButton = OKButton;
            CancelButton = CancelBtn;

            Load += PrinterSetupForm_Load;
        }

        private void PrinterSetupForm_Load(object sender, EventArgs e)
        {
            PrinterComboBox.Items.Add(DefaultPrinter);
            foreach (string printer in PrinterSettings.InstalledPrinters)
            {
                PrinterComboBox.Items.Add(printer);
            }

            string current = RegFuncs.GetAppSettingsString("Report", "QuickLabelPrinter", "").Split(',')[0];
            int index = PrinterComboBox.Items.IndexOf(current);
            PrinterComboBox.SelectedIndex = index < 0 ? 0 : index;

            TopOffset.Value = Math.Min(TopOffset.Maximum, RegFuncs.GetAppSettingsInt("Report", "QuickLabelTopOffset", 0));
            LeftOffset.Value = Math.Min(LeftOffset.Maximum, RegFuncs.GetAppSettingsInt("Report", "QuickLabelLeftOffset", 0));
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            RegFuncs.WriteAppSettings("Report", "QuickLabelPrinter", PrinterComboBox.SelectedItem.ToString());
            RegFuncs.WriteAppSettings("Report", "QuickLabelTopOffset", (int)TopOffset.Value);
            RegFuncs.WriteAppSettings("Report", "QuickLabelLeftOffset", (int)LeftOffset.Value);
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}

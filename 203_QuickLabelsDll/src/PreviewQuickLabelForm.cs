using System;
using System.Drawing;
using System.Windows.Forms;
using Rallato.POAssist;
using Rallato.PORep.QuickLabel;

namespace QuickLabelsDll
{
    /// <summary>
    /// Shows one Quick Label filled in for the selected patient (and appointment), at the label's
    /// size (PreviewWidth and PreviewHeight are hundredths of an inch).
    /// </summary>
    public class PreviewQuickLabelForm : Form
    {
        public Patient Patient { get; set; } = new Patient();

        public QuickLabelRecord QlRecord { get; set; } = new QuickLabelRecord();

        public int AppointmentId { get; set; }

        private readonly RichTextBox LabelRichTextBox = new RichTextBox();
        private readonly Button CloseButton = new Button();

        public PreviewQuickLabelForm()
        {
            Text = "Quick Label Preview";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;

            LabelRichTextBox.ReadOnly = true;
            LabelRichTextBox.BackColor = Color.White;
            LabelRichTextBox.BorderStyle = BorderStyle.FixedSingle;
            LabelRichTextBox.ScrollBars = RichTextBoxScrollBars.None;
            LabelRichTextBox.Location = new Point(12, 12);

            CloseButton.Text = "&Close";
            CloseButton.DialogResult = DialogResult.Cancel;
            CancelButton = CloseButton;

            Controls.Add(LabelRichTextBox);
            Controls.Add(CloseButton);
            Load += PreviewQuickLabelForm_Load;
        }

        private void PreviewQuickLabelForm_Load(object sender, EventArgs e)
        {
            Text = "Quick Label Preview - " + QlRecord.LabelName;

            TokenParser parser = new TokenParser();
            parser.Patient = Patient;
            parser.QlRecord = QlRecord;
            parser.ApptId = AppointmentId;
            parser.InputString = QlRecord.LabelText;
            LabelRichTextBox.Rtf = parser.ToString();

            using (Graphics g = CreateGraphics())
            {
                int width = Math.Max(QlRecord.PreviewWidth, (short)100) * (int)g.DpiX / 100;
                int height = Math.Max(QlRecord.PreviewHeight, (short)50) * (int)g.DpiY / 100;
                LabelRichTextBox.Size = new Size(width, height);
            }

            CloseButton.Location = new Point(LabelRichTextBox.Right - CloseButton.Width, LabelRichTextBox.Bottom + 12);
            ClientSize = new Size(Math.Max(LabelRichTextBox.Right, CloseButton.Right) + 12, CloseButton.Bottom + 12);
        }
    }
}

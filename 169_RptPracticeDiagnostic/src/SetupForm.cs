using System;
using System.Windows.Forms;

namespace RptPracticeDiagnostic
{
    /// <summary>
    /// Practice Advisor Setup (the main window's setup button): opens the assignment of payment
    /// types as over-the-counter collections and of providers as dentists or hygienists.
    /// </summary>
    public class SetupForm : Form
    {
        private Button btnPaymentTypes;
        private Button btnProviders;
        private Button btnClose;

        public SetupForm()
        {
            btnPaymentTypes = new Button { Text = "Assign &Payment Types...", Location = new System.Drawing.Point(24, 20), Size = new System.Drawing.Size(196, 28), TabIndex = 0 };
            btnPaymentTypes.Click += (sender, e) => { using (AssignPaymentTypesForm form = new AssignPaymentTypesForm()) form.ShowDialog(this); };
            btnProviders = new Button { Text = "Assign P&roviders...", Location = new System.Drawing.Point(24, 56), Size = new System.Drawing.Size(196, 28), TabIndex = 1 };
            btnProviders.Click += (sender, e) => { using (AssignProviderForm form = new AssignProviderForm()) form.ShowDialog(this); };
            btnClose = new Button { Text = "&Close", Location = new System.Drawing.Point(24, 104), Size = new System.Drawing.Size(196, 28), TabIndex = 2, DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { btnPaymentTypes, btnProviders, btnClose });
            CancelButton = btnClose;
            ClientSize = new System.Drawing.Size(244, 150);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Practice Advisor Setup";
        }
    }
}

using System;
using System.Windows.Forms;
using Rallato.Common.Helpers;
using Rallato.Office.API.Managers;

namespace Rallato.Office.API.Forms
{
    /// <summary>
    /// Settings dialog of the Purge Claim Attachments task: the age (a count and a period) past which
    /// the local copies of received claims' attachments are deleted. OK writes the age back into the
    /// view model and sets its Result; Cancel leaves the view model's values as they were.
    /// </summary>
    public class PurgeInsuranceClaimAttachmentsForm : Form, IPurgeClaimAttachmentsView
    {
        private static readonly ExportFilter[] Periods = { ExportFilter.Days, ExportFilter.Weeks, ExportFilter.Months, ExportFilter.Years };

        private PurgeClaimAttachmentViewModel _viewModel;
        private Label _label;
        private NumericUpDown _intervalUpDn;
        private ComboBox _periodCbx;
        private Label _warning;
        private Button _okBtn;
        private Button _cancelBtn;

        public PurgeInsuranceClaimAttachmentsForm()
        {
            InitializeComponent();
            foreach (ExportFilter period in Periods)
                _periodCbx.Items.Add(period.StringValue());
        }

        /// <summary>
        /// Shows the dialog modally with the view model's age.
        /// </summary>
        public void View(PurgeClaimAttachmentViewModel viewModel)
        {
            _viewModel = viewModel;
            _intervalUpDn.Value = Math.Max(_intervalUpDn.Minimum, Math.Min(_intervalUpDn.Maximum, viewModel.Interval));
            _periodCbx.SelectedIndex = Array.IndexOf(Periods, viewModel.IntervalType);
            viewModel.Result = ShowDialog();
        }

        public void ExecuteOrInvoke(Action method)
        {
            if (InvokeRequired)
                Invoke(method);
            else
                method();
        }

        private void OkBtn_Click(object sender, EventArgs e)
        {
            _viewModel.Interval = (int)_intervalUpDn.Value;
            _viewModel.IntervalType = Periods[Math.Max(0, _periodCbx.SelectedIndex)];
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            _label = new Label();
            _intervalUpDn = new NumericUpDown();
            _periodCbx = new ComboBox();
            _warning = new Label();
            _okBtn = new Button();
            _cancelBtn = new Button();
            ((System.ComponentModel.ISupportInitialize)_intervalUpDn).BeginInit();
            SuspendLayout();

            _label.AutoSize = true;
            _label.Location = new System.Drawing.Point(9, 16);
            _label.Name = "_label";
            _label.Text = "&Purge claim attachments with a date older than";

            _intervalUpDn.Location = new System.Drawing.Point(245, 14);
            _intervalUpDn.Minimum = 1;
            _intervalUpDn.Maximum = 999;
            _intervalUpDn.Name = "_intervalUpDn";
            _intervalUpDn.Size = new System.Drawing.Size(45, 20);
            _intervalUpDn.Value = 1;

            _periodCbx.DropDownStyle = ComboBoxStyle.DropDownList;
            _periodCbx.Location = new System.Drawing.Point(294, 13);
            _periodCbx.Name = "_periodCbx";
            _periodCbx.Size = new System.Drawing.Size(92, 21);

            _warning.Location = new System.Drawing.Point(9, 46);
            _warning.Name = "_warning";
            _warning.Size = new System.Drawing.Size(377, 40);
            _warning.Text = "This process will permanently delete the local copy of the attachments of claims that were received before the specified timeframe.";

            _okBtn.Location = new System.Drawing.Point(230, 95);
            _okBtn.Name = "_okBtn";
            _okBtn.Size = new System.Drawing.Size(75, 23);
            _okBtn.Text = "OK";
            _okBtn.Click += OkBtn_Click;

            _cancelBtn.DialogResult = DialogResult.Cancel;
            _cancelBtn.Location = new System.Drawing.Point(311, 95);
            _cancelBtn.Name = "_cancelBtn";
            _cancelBtn.Size = new System.Drawing.Size(75, 23);
            _cancelBtn.Text = "Cancel";

            AcceptButton = _okBtn;
            CancelButton = _cancelBtn;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(398, 130);
            Controls.Add(_label);
            Controls.Add(_intervalUpDn);
            Controls.Add(_periodCbx);
            Controls.Add(_warning);
            Controls.Add(_okBtn);
            Controls.Add(_cancelBtn);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "PurgeInsuranceClaimAttachmentsForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Purge Claim Attachments";
            ((System.ComponentModel.ISupportInitialize)_intervalUpDn).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}

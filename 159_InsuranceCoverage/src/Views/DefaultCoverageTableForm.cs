/*
 * Modal dialog that edits the default coverage table through the inherited
 * ICoverageTableViewModel. Bind ties the ID and name boxes and the OK button's Enabled state to
 * view-model properties and passes the same view model to the embedded coverage table control.
 * Whether the dialog may close is decided in FormClosing: an OK result saves through the view
 * model and stays open on failure, and any other result closes only if the view model allows it.
 */
using System;
using System.Windows.Forms;
using InsuranceCoverage.Interfaces;
using Brivino.Gui.Mvvm.WinForms;
using System.ComponentModel;

namespace InsuranceCoverage.Views
{
    public class DefaultCoverageTableForm : BaseView<ICoverageTableViewModel>, IDefaultCoverageTableView
    {
        private IContainer components;
        private CoverageTableControl coverageTableControl;
        private Label label1;
        private TextBox CurrentCoverageTableIDTextBox;
        private TextBox DefaultCoverageTableNameTextBox;
        private Button ButtonOK;
        private Button ButtonCancel;

        public DefaultCoverageTableForm()
        {
            InitializeComponent();
        }

        protected override void Bind()
        {
            // OnPropertyChanged pushes each keystroke to the view model rather than waiting for
            // the box to lose focus, so validity can follow typing.
            BindingHelper.CreateBinding(CurrentCoverageTableIDTextBox.DataBindings,
                    nameof(CurrentCoverageTableIDTextBox.Text),
                    ViewModel, nameof(ICoverageTableViewModel.DefaultCoverageTableID),
                    false, DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.CreateBinding(DefaultCoverageTableNameTextBox.DataBindings,
                    nameof(DefaultCoverageTableNameTextBox.Text),
                    ViewModel, nameof(ICoverageTableViewModel.CurrentCoverageTableName),
                    false, DataSourceUpdateMode.OnPropertyChanged);
            // OK is enabled only while IsValid is true.
            BindingHelper.CreateBinding(ButtonOK.DataBindings,
                    nameof(ButtonOK.Enabled),
                    ViewModel, nameof(ICoverageTableViewModel.IsValid));
            coverageTableControl.Bind(ViewModel);
        }

        private void ButtonOK_Click(object sender, EventArgs e)
        {
            // FormClosing checks this result to choose the save path.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            // Leaves DialogResult as it was, so FormClosing takes the CanClose path, as it does
            // for the title-bar close box.
            Close();
        }

        private void DefaultCoverageTableForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                // On a failed save the close is cancelled and the result reset to Cancel, so the
                // dialog stays open and saves again only if OK is pressed again.
                if (!ViewModel.SaveWithUI())
                {
                    e.Cancel = true;
                    DialogResult = DialogResult.Cancel;
                }
            }
            else
            {
                e.Cancel = !ViewModel.CanClose();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.CurrentCoverageTableIDTextBox = new System.Windows.Forms.TextBox();
            this.DefaultCoverageTableNameTextBox = new System.Windows.Forms.TextBox();
            this.ButtonOK = new System.Windows.Forms.Button();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.coverageTableControl = new InsuranceCoverage.Views.CoverageTableControl();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(120, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Default Co&verage Table";
            // 
            // CurrentCoverageTableIDTextBox
            // 
            this.CurrentCoverageTableIDTextBox.Enabled = false;
            this.CurrentCoverageTableIDTextBox.Location = new System.Drawing.Point(138, 5);
            this.CurrentCoverageTableIDTextBox.Name = "CurrentCoverageTableIDTextBox";
            this.CurrentCoverageTableIDTextBox.Size = new System.Drawing.Size(31, 20);
            this.CurrentCoverageTableIDTextBox.TabIndex = 2;
            // 
            // DefaultCoverageTableNameTextBox
            // 
            this.DefaultCoverageTableNameTextBox.Location = new System.Drawing.Point(175, 5);
            this.DefaultCoverageTableNameTextBox.Name = "DefaultCoverageTableNameTextBox";
            this.DefaultCoverageTableNameTextBox.Size = new System.Drawing.Size(329, 20);
            this.DefaultCoverageTableNameTextBox.TabIndex = 3;
            // 
            // ButtonOK
            // 
            this.ButtonOK.Location = new System.Drawing.Point(470, 404);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new System.Drawing.Size(75, 23);
            this.ButtonOK.TabIndex = 4;
            this.ButtonOK.Text = "OK";
            this.ButtonOK.UseVisualStyleBackColor = true;
            this.ButtonOK.Click += new System.EventHandler(this.ButtonOK_Click);
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.Location = new System.Drawing.Point(551, 404);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.ButtonCancel.TabIndex = 5;
            this.ButtonCancel.Text = "Cancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            this.ButtonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
            // 
            // coverageTableControl
            // 
            this.coverageTableControl.BackColor = System.Drawing.Color.White;
            this.coverageTableControl.Location = new System.Drawing.Point(12, 25);
            this.coverageTableControl.Name = "coverageTableControl";
            this.coverageTableControl.Size = new System.Drawing.Size(883, 368);
            this.coverageTableControl.TabIndex = 0;
            // 
            // DefaultCoverageTableForm
            // 
            this.AcceptButton = this.ButtonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(638, 441);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.ButtonOK);
            this.Controls.Add(this.DefaultCoverageTableNameTextBox);
            this.Controls.Add(this.CurrentCoverageTableIDTextBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.coverageTableControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(654, 480);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(654, 480);
            this.Name = "DefaultCoverageTableForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Insurance Coverage Table";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DefaultCoverageTableForm_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}

/*
 * Dialog for adding or editing a contact through the embedded contact control. It guards closing
 * so that unsaved changes are not dropped without confirmation.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using eDex.Common;

namespace eDex.HelperForms
{
    public class AddNewCustomContact : Form
    {
        private System.ComponentModel.IContainer components;
        private eDex.Controls.AddEditContactControl AddEditContactControl;
        private Button CloseBtn;

        public AddNewCustomContact() 
        {
            InitializeComponent();
        }

        /// <summary>
        /// A contactID of -1 keeps the "Add New Contact" title. Any other value is treated as an
        /// existing contact and retitles the dialog.
        /// </summary>
        public static DialogResult Launch(long contactID, Filter filter)
        {
            AddNewCustomContact newForm = new AddNewCustomContact();

            newForm.Setup(contactID, filter);
            if (contactID != -1)
                newForm.Text = "Edit Contact";

            return newForm.ShowDialog();
        }

        private bool Setup(long contactID, Filter filter)
        {
            return AddEditContactControl.Setup(contactID, filter);
        }

        /// <summary>
        /// Saving closes the dialog only when the control no longer reports pending edits;
        /// otherwise the dialog stays open.
        /// </summary>
        private void AddEditContactControl_SaveClicked(object sender, EventArgs e)
        {
            if (!AddEditContactControl.Edited)
                Close();
        }

        /// <summary>
        /// Every close that goes through ends with DialogResult OK, including one from the Close
        /// button, whose own result is Cancel. So Launch returns OK even when changes were
        /// discarded. Answering No cancels the close.
        /// </summary>
        private void AddNewCustomContact_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (AddEditContactControl.Edited)
            {
                if (DialogResult.Yes == MessageBox.Show("There are unsaved changes.  Are you sure you want to close without saving?", "eDex", MessageBoxButtons.YesNo))
                {
                    this.DialogResult = DialogResult.OK;
                }
                else
                {
                    e.Cancel = true;
                }
            }
            else
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddNewCustomContact));
            this.CloseBtn = new Button();
            this.AddEditContactControl = new eDex.Controls.AddEditContactControl();
            this.SuspendLayout();
            // 
            // CloseBtn
            // 
            this.CloseBtn.DialogResult = DialogResult.Cancel;
            this.CloseBtn.Location = new Point(272, 292);
            this.CloseBtn.Name = "CloseBtn";
            this.CloseBtn.Size = new Size(85, 23);
            this.CloseBtn.TabIndex = 2;
            this.CloseBtn.Text = "Close";
            this.CloseBtn.UseVisualStyleBackColor = true;
            // 
            // AddEditContactControl
            // 
            this.AddEditContactControl.AutoSize = true;
            this.AddEditContactControl.Edited = false;
            this.AddEditContactControl.Location = new Point(1, 1);
            this.AddEditContactControl.Margin = new Padding(4, 5, 4, 5);
            this.AddEditContactControl.Name = "AddEditContactControl";
            this.AddEditContactControl.Size = new Size(376, 324);
            this.AddEditContactControl.TabIndex = 0;
            this.AddEditContactControl.SaveClicked += new eDex.Controls.SaveButtonClickedEvent(this.AddEditContactControl_SaveClicked);
            // 
            // AddNewCustomContact
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.CancelButton = this.CloseBtn;
            this.ClientSize = new Size(369, 324);
            this.ControlBox = false;
            this.Controls.Add(this.CloseBtn);
            this.Controls.Add(this.AddEditContactControl);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddNewCustomContact";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Add New Contact";
            this.FormClosing += new FormClosingEventHandler(this.AddNewCustomContact_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

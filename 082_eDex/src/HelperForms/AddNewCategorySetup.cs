/*
 * Modal dialog that hosts the category editing control, seeded with a blank category, and turns
 * its OK and Cancel presses into the matching dialog result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using eDex.Common;
using eDex.DataRecords;
using Rallato.Common.eDexEntities;
using Rallato.POAssist.eDexEntities;

namespace eDex.HelperForms
{
    public class AddNewCategorySetup : Form
    {
        private System.ComponentModel.IContainer components;
        private eDex.Controls.AddNewContactCategoryControl infoControl;
        /// <summary>
        /// button1 sits at x=600, beyond the 503-pixel client width, so it is out of view. As the
        /// CancelButton it lets Escape close the dialog with Cancel.
        /// </summary>
        private Button button1;

        public AddNewCategorySetup()
        {
            InitializeComponent();
            // Sends an Alt+D keystroke to the active application while the dialog is being built.
            SendKeys.Send("%D");
        }

        private void infoControl_OKPress(object sender, MouseEventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        private void infoControl_CancelPress(object sender, MouseEventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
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
            ContactCategory contactCategory = new ContactCategory();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddNewCategorySetup));
            this.infoControl = new eDex.Controls.AddNewContactCategoryControl();
            this.button1 = new Button();
            this.SuspendLayout();
            // 
            // infoControl
            // 
            contactCategory.Color = Color.FromArgb(248, 248, 255);
            contactCategory.ContactCategoryId = 0;
            contactCategory.Description = string.Empty;
            contactCategory.ImageIndex = 0;
            contactCategory.IncludeInSearches = false;
            contactCategory.ModifiedTime = new DateTime(0L);
            contactCategory.ReserveID = 0;
            contactCategory.ReserveType = default(ECategoryReservedType);
            contactCategory.RGBColor = -460545;
            this.infoControl.Category = contactCategory;
            this.infoControl.Location = new Point(2, 3);
            this.infoControl.Name = "infoControl";
            this.infoControl.Size = new Size(608, 170);
            this.infoControl.TabIndex = 0;
            this.infoControl.OKPress += new MouseEventHandler(this.infoControl_OKPress);
            this.infoControl.CancelPress += new MouseEventHandler(this.infoControl_CancelPress);
            // 
            // button1
            // 
            this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button1.Location = new Point(600, 74);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // AddNewCategorySetup
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.button1;
            this.ClientSize = new Size(503, 141);
            this.ControlBox = false;
            this.Controls.Add(this.button1);
            this.Controls.Add(this.infoControl);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddNewCategorySetup";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Category Setup";
            this.ResumeLayout(false);
        }
    }
}

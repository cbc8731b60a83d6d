/*
 * Dialog for creating, editing or deleting a note template. The static Launch methods build the
 * form, put the note control into template mode, and return the template only when the dialog ends
 * with OK. Saving chooses update or insert from the template's id. Update, insert and delete each
 * close the dialog only after the record call succeeds; otherwise they show an error and keep it
 * open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using eDex.DataRecords;
using Rallato.Common.eDexEntities;

namespace eDex.HelperForms
{
    public class AddNoteTemplateForm : Form
    {
        /// <summary>
        /// Null when adding a template. Otherwise it holds the template being edited, or the newly
        /// inserted record, and it is what Launch hands back.
        /// </summary>
        private PelneroEDexNoteTemplate _template;

        private System.ComponentModel.IContainer components;
        private TextBox descriptionTB;
        private Button okButton;
        private Button cancelButton;
        private Label label1;
        private eDex.Controls.CustomNoteControl textTB;
        private Button deleteTmpltBtn;

        public AddNoteTemplateForm()
        {
            InitializeComponent();
        }

        public static PelneroEDexNoteTemplate Launch()
        {
            AddNoteTemplateForm theForm = new AddNoteTemplateForm();
            theForm.textTB.EditTemplate();

            if (theForm.ShowDialog() == DialogResult.OK)
                return theForm._template;
            else
                return null;
        }

        /// <summary>
        /// On OK the caller gets back the same object it passed in, updated in place. After a
        /// successful delete it also gets that object back, because delete ends with OK too.
        /// </summary>
        public static PelneroEDexNoteTemplate Launch(PelneroEDexNoteTemplate template)
        {
            AddNoteTemplateForm theForm = new AddNoteTemplateForm();
            theForm._template = template;
            theForm.textTB.EditTemplate();

            if (theForm.ShowDialog() == DialogResult.OK)
                return theForm._template;
            else
                return null;
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Blank or whitespace-only descriptions are rejected before any record call. A template
        /// whose TemplateId is 0 counts as unsaved, so even when it is passed to the edit Launch it
        /// is inserted as a new record and replaced.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            if (String.IsNullOrWhiteSpace(descriptionTB.Text))
            {
                MessageBox.Show("A template description is required", "eDex", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            if (_template != null && _template.TemplateId != 0)
                updateCurrentRecord();
            else
                insertNewRecord();
        }


        private void descriptionTB_Click(object sender, EventArgs e)
        {
            descriptionTB.Focus();
        }

        private void deleteTmpltBtn_Click(object sender, EventArgs e)
        {
            deleteCurrentRecord();
        }

        /// <summary>
        /// Runs after Launch has set the template, so the fields, title and delete button show edit
        /// mode before the dialog appears.
        /// </summary>
        private void AddNoteTemplateForm_Load(object sender, EventArgs e)
        {

            if (_template != null)
            {
                this.Text = "Edit Note Template";

                this.textTB.Text = _template.Text;
                this.descriptionTB.Text = _template.TemplateName;

                deleteTmpltBtn.Enabled = true;
                deleteTmpltBtn.Visible = true;
            }
        }

        private void updateCurrentRecord()
        {
            // Trailing whitespace is trimmed from both the body and the name before the update.
            this._template.Text = this.textTB.Text.TrimEnd();
            this._template.TemplateName = this.descriptionTB.Text.TrimEnd();

            if (_template.UpdateRecord())
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                MessageBox.Show("An error was encountered while trying to save the Template.  Please try again later.", "eDex");
            }
        }

        private void insertNewRecord()
        {
            PelneroEDexNoteTemplate recordToInsert = new PelneroEDexNoteTemplate(0);
            // The body is stored as typed here; only the name has its trailing whitespace removed.
            recordToInsert.Text = this.textTB.Text;
            recordToInsert.TemplateName = this.descriptionTB.Text.TrimEnd();

            if (recordToInsert.Insert())
            {
                this._template = recordToInsert;
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                MessageBox.Show("An error was encountered while trying to save the Template.  Please try again later.", "eDex");
            }
        }

        /// <summary>
        /// Does nothing when there is no template. The record is removed only after the user
        /// answers Yes.
        /// </summary>
        private void deleteCurrentRecord()
        {
            if (_template != null)
            {
                if (MessageBox.Show("Are you sure you want to delete this template?", "eDex", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    if (_template.DeleteRecord())
                    {
                        this.DialogResult = DialogResult.OK;
                        this.Close();
                    }
                    else
                    {
                        MessageBox.Show("An error was encountered while trying to delete the Template.  Please try again later.", "eDex");
                    }
                }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddNoteTemplateForm));
            this.descriptionTB = new TextBox();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.label1 = new Label();
            this.deleteTmpltBtn = new Button();
            this.textTB = new eDex.Controls.CustomNoteControl();
            this.SuspendLayout();
            // 
            // descriptionTB
            // 
            this.descriptionTB.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.descriptionTB.Location = new Point(9, 25);
            this.descriptionTB.MaxLength = 49;
            this.descriptionTB.Name = "descriptionTB";
            this.descriptionTB.Size = new Size(458, 20);
            this.descriptionTB.TabIndex = 0;
            this.descriptionTB.Click += new EventHandler(this.descriptionTB_Click);
            // 
            // okButton
            // 
            this.okButton.FlatStyle = FlatStyle.Flat;
            this.okButton.Location = new Point(311, 325);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(75, 23);
            this.okButton.TabIndex = 2;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.FlatStyle = FlatStyle.Flat;
            this.cancelButton.Location = new Point(392, 325);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(75, 23);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
            // 
            // label1
            // 
            this.label1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label1.AutoSize = true;
            this.label1.Location = new Point(9, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(63, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Description:";
            // 
            // deleteTmpltBtn
            // 
            this.deleteTmpltBtn.FlatStyle = FlatStyle.Flat;
            this.deleteTmpltBtn.Location = new Point(99, 295);
            this.deleteTmpltBtn.Name = "deleteTmpltBtn";
            this.deleteTmpltBtn.Size = new Size(96, 23);
            this.deleteTmpltBtn.TabIndex = 5;
            this.deleteTmpltBtn.Text = "Delete Template";
            this.deleteTmpltBtn.UseVisualStyleBackColor = true;
            this.deleteTmpltBtn.Visible = false;
            this.deleteTmpltBtn.Click += new EventHandler(this.deleteTmpltBtn_Click);
            // 
            // textTB
            // 
            this.textTB.AutoSize = true;
            this.textTB.Location = new Point(9, 63);
            this.textTB.Name = "textTB";
            this.textTB.Size = new Size(460, 256);
            this.textTB.TabIndex = 1;
            // 
            // AddNoteTemplateForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(474, 351);
            this.ControlBox = false;
            this.Controls.Add(this.deleteTmpltBtn);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.textTB);
            this.Controls.Add(this.descriptionTB);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "AddNoteTemplateForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Add Note Template";
            this.Load += new EventHandler(this.AddNoteTemplateForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

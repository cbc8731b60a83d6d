using Rallato.Controls.Core.Text;

namespace Rallato.AccountAPI.PaymentAgreements.Controls
{
    partial class PaymentAgreementNotesCtrl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.NewNoteBtn = new System.Windows.Forms.ToolStripButton();
            this.DeleteNoteBtn = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.SaveNoteBtn = new System.Windows.Forms.ToolStripButton();
            this.ChangeDateBtn = new System.Windows.Forms.ToolStripButton();
            this.CopyNoteBtn = new System.Windows.Forms.ToolStripButton();
            this.CopyAllNotesBtn = new System.Windows.Forms.ToolStripButton();
            this.NotesLB = new System.Windows.Forms.ListBox();
            this.NotesTB = new Rallato.Controls.Core.Text.RichTextEditor();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(22, 22);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.NewNoteBtn,
            this.DeleteNoteBtn,
            this.toolStripSeparator1,
            this.SaveNoteBtn,
            this.ChangeDateBtn,
            this.CopyNoteBtn,
            this.CopyAllNotesBtn});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(629, 29);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // NewNoteBtn
            // 
            this.NewNoteBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.NewNoteBtn.Image = global::Rallato.AccountAPI.Properties.Resources.NewNoteSmall;
            this.NewNoteBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.NewNoteBtn.Name = "NewNoteBtn";
            this.NewNoteBtn.Size = new System.Drawing.Size(26, 26);
            this.NewNoteBtn.Text = "New Payment Agreement Note";
            this.NewNoteBtn.ToolTipText = "New Payment Agreement Note";
            this.NewNoteBtn.Click += new System.EventHandler(this.NewNoteBtn_Click);
            // 
            // DeleteNoteBtn
            // 
            this.DeleteNoteBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.DeleteNoteBtn.Enabled = false;
            this.DeleteNoteBtn.Image = global::Rallato.AccountAPI.Properties.Resources.DeleteNoteSmall;
            this.DeleteNoteBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DeleteNoteBtn.Name = "DeleteNoteBtn";
            this.DeleteNoteBtn.Size = new System.Drawing.Size(26, 26);
            this.DeleteNoteBtn.Text = "Delete Payment Agreement Note";
            this.DeleteNoteBtn.ToolTipText = "Delete Payment Agreement Note";
            this.DeleteNoteBtn.Click += new System.EventHandler(this.DeleteNoteBtn_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 29);
            // 
            // SaveNoteBtn
            // 
            this.SaveNoteBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.SaveNoteBtn.Enabled = false;
            this.SaveNoteBtn.Image = global::Rallato.AccountAPI.Properties.Resources.SaveNoteSmall;
            this.SaveNoteBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SaveNoteBtn.Name = "SaveNoteBtn";
            this.SaveNoteBtn.Size = new System.Drawing.Size(26, 26);
            this.SaveNoteBtn.Text = "Save Payment Agreement Note";
            this.SaveNoteBtn.ToolTipText = "Save Payment Agreement Note";
            this.SaveNoteBtn.Click += new System.EventHandler(this.SaveNoteBtn_Click);
            // 
            // ChangeDateBtn
            // 
            this.ChangeDateBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ChangeDateBtn.Enabled = false;
            this.ChangeDateBtn.Image = global::Rallato.AccountAPI.Properties.Resources.ChangeDate;
            this.ChangeDateBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ChangeDateBtn.Name = "ChangeDateBtn";
            this.ChangeDateBtn.Size = new System.Drawing.Size(26, 26);
            this.ChangeDateBtn.Text = "Change Date of Payment Agreement Note";
            this.ChangeDateBtn.ToolTipText = "Change Date of Payment Agreement Note";
            this.ChangeDateBtn.Click += new System.EventHandler(this.ChangeDateBtn_Click);
            // 
            // CopyNoteBtn
            // 
            this.CopyNoteBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.CopyNoteBtn.Enabled = false;
            this.CopyNoteBtn.Image = global::Rallato.AccountAPI.Properties.Resources.CopyNoteSmall;
            this.CopyNoteBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.CopyNoteBtn.Name = "CopyNoteBtn";
            this.CopyNoteBtn.Size = new System.Drawing.Size(26, 26);
            this.CopyNoteBtn.Text = "Copy Payment Agreement Note";
            this.CopyNoteBtn.ToolTipText = "Copy Payment Agreement Note";
            this.CopyNoteBtn.Click += new System.EventHandler(this.CopyNoteBtn_Click);
            // 
            // CopyAllNotesBtn
            // 
            this.CopyAllNotesBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.CopyAllNotesBtn.Enabled = false;
            this.CopyAllNotesBtn.Image = global::Rallato.AccountAPI.Properties.Resources.CopyAll;
            this.CopyAllNotesBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.CopyAllNotesBtn.Name = "CopyAllNotesBtn";
            this.CopyAllNotesBtn.Size = new System.Drawing.Size(26, 26);
            this.CopyAllNotesBtn.Text = "Copy All Payment Agreement Notes";
            this.CopyAllNotesBtn.ToolTipText = "Copy All Payment Agreement Notes";
            this.CopyAllNotesBtn.Click += new System.EventHandler(this.CopyAllNotesBtn_Click);
            // 
            // NotesLB
            // 
            this.NotesLB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.NotesLB.DisplayMember = "Notedate";
            this.NotesLB.FormattingEnabled = true;
            this.NotesLB.IntegralHeight = false;
            this.NotesLB.Location = new System.Drawing.Point(3, 32);
            this.NotesLB.MinimumSize = new System.Drawing.Size(150, 15);
            this.NotesLB.Name = "NotesLB";
            this.NotesLB.Size = new System.Drawing.Size(173, 95);
            this.NotesLB.TabIndex = 0;
            this.NotesLB.ValueMember = "Notetext";
            this.NotesLB.SelectedIndexChanged += new System.EventHandler(this.NotesLB_SelectedIndexChanged);
            // 
            // NotesTB
            // 
            this.NotesTB.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.NotesTB.LabelText = "";
            this.NotesTB.Location = new System.Drawing.Point(182, 3);
            this.NotesTB.MaxLength = 8100;
            this.NotesTB.MinimumSize = new System.Drawing.Size(75, 30);
            this.NotesTB.Name = "NotesTB";
            this.NotesTB.ShowClearButton = false;
            this.NotesTB.ShowCopyBtn = true;
            this.NotesTB.ShowCutBtn = true;
            this.NotesTB.ShowDateTimeButton = true;
            this.NotesTB.ShowPasteBtn = true;
            this.NotesTB.ShowSpellCheckButton = true;
            this.NotesTB.Size = new System.Drawing.Size(447, 124);
            this.NotesTB.TabIndex = 1;
            this.NotesTB.TextChanged += new System.EventHandler(this.NoteTextChanged);
            // 
            // PaymentAgreementNotesCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.NotesTB);
            this.Controls.Add(this.NotesLB);
            this.Controls.Add(this.toolStrip1);
            this.Name = "PaymentAgreementNotesCtrl";
            this.Size = new System.Drawing.Size(629, 133);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton NewNoteBtn;
        private System.Windows.Forms.ToolStripButton DeleteNoteBtn;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton SaveNoteBtn;
        private System.Windows.Forms.ToolStripButton ChangeDateBtn;
        private System.Windows.Forms.ToolStripButton CopyNoteBtn;
        private System.Windows.Forms.ToolStripButton CopyAllNotesBtn;
        private System.Windows.Forms.ListBox NotesLB;
        private RichTextEditor NotesTB;
    }
}

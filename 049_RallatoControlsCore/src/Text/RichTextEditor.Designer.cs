namespace Rallato.Controls.Core.Text
{
    partial class RichTextEditor
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ToolStrip _toolStrip;
        private System.Windows.Forms.ToolStripButton _cutButton;
        private System.Windows.Forms.ToolStripButton _copyButton;
        private System.Windows.Forms.ToolStripButton _pasteButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton _insertDateButton;
        private System.Windows.Forms.RichTextBox _richTextBox;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton _spellCheckButton;
        private System.Windows.Forms.Label _label;
        private System.Windows.Forms.ContextMenuStrip _contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem undoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem redoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem selectAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem insertDateToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton _eraseButton;
        private System.Windows.Forms.ToolStripDropDownButton _fontSizeDropDownButton;
        private System.Windows.Forms.ToolStripMenuItem xLargeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem largeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mediumToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem smallToolStripMenuItem;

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
            this.components = new System.ComponentModel.Container();
            this._toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._richTextBox = new System.Windows.Forms.RichTextBox();
            this._contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.undoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.redoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this._label = new System.Windows.Forms.Label();
            this.cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.insertDateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._spellCheckButton = new System.Windows.Forms.ToolStripButton();
            this._insertDateButton = new System.Windows.Forms.ToolStripButton();
            this._pasteButton = new System.Windows.Forms.ToolStripButton();
            this._copyButton = new System.Windows.Forms.ToolStripButton();
            this._cutButton = new System.Windows.Forms.ToolStripButton();
            this._eraseButton = new System.Windows.Forms.ToolStripButton();
            this._fontSizeDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.xLargeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.largeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mediumToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.smallToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._toolStrip.SuspendLayout();
            this._contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _toolStrip
            // 
            this._toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this._toolStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this._toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._fontSizeDropDownButton,
            this._spellCheckButton,
            this.toolStripSeparator2,
            this._insertDateButton,
            this.toolStripSeparator1,
            this._pasteButton,
            this._copyButton,
            this._cutButton,
            this._eraseButton});
            this._toolStrip.Location = new System.Drawing.Point(0, 0);
            this._toolStrip.Name = "_toolStrip";
            this._toolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this._toolStrip.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this._toolStrip.Size = new System.Drawing.Size(285, 27);
            this._toolStrip.TabIndex = 2;
            this._toolStrip.TabStop = true;
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 27);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 27);
            // 
            // _richTextBox
            // 
            this._richTextBox.AcceptsTab = true;
            this._richTextBox.ContextMenuStrip = this._contextMenuStrip;
            this._richTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._richTextBox.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._richTextBox.HideSelection = false;
            this._richTextBox.Location = new System.Drawing.Point(0, 27);
            this._richTextBox.MaxLength = 4000;
            this._richTextBox.Name = "_richTextBox";
            this._richTextBox.Size = new System.Drawing.Size(285, 280);
            this._richTextBox.TabIndex = 1;
            this._richTextBox.Text = "";
            this._richTextBox.SelectionChanged += new System.EventHandler(this.RichTextBox_SelectionChanged);
            this._richTextBox.ReadOnlyChanged += new System.EventHandler(this.RichTextBox_ReadOnlyChanged);
            this._richTextBox.TextChanged += new System.EventHandler(this.RichTextBox_TextChanged);
            this._richTextBox.Enter += new System.EventHandler(this.RichTextBox_Enter);
            this._richTextBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.RichTextBox_MouseUp);
            this._richTextBox.Resize += new System.EventHandler(this.RichTextBox_Resize); 
            // 
            // _contextMenuStrip
            // 
            this._contextMenuStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this._contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.undoToolStripMenuItem,
            this.redoToolStripMenuItem,
            this.toolStripSeparator3,
            this.cutToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.toolStripSeparator4,
            this.selectAllToolStripMenuItem,
            this.toolStripSeparator5,
            this.insertDateToolStripMenuItem});
            this._contextMenuStrip.Name = "contextMenuStrip2";
            this._contextMenuStrip.Size = new System.Drawing.Size(135, 230);
            this._contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.ContextMenuStrip_Opening);
            // 
            // undoToolStripMenuItem
            // 
            this.undoToolStripMenuItem.Name = "undoToolStripMenuItem";
            this.undoToolStripMenuItem.Size = new System.Drawing.Size(134, 26);
            this.undoToolStripMenuItem.Text = "&Undo";
            this.undoToolStripMenuItem.Click += new System.EventHandler(this.UndoToolStripMenuItem_Click);
            // 
            // redoToolStripMenuItem
            // 
            this.redoToolStripMenuItem.Name = "redoToolStripMenuItem";
            this.redoToolStripMenuItem.Size = new System.Drawing.Size(134, 26);
            this.redoToolStripMenuItem.Text = "&Redo";
            this.redoToolStripMenuItem.Click += new System.EventHandler(this.RedoToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(131, 6);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(134, 26);
            this.deleteToolStripMenuItem.Text = "&Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.DeleteToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(131, 6);
            // 
            // selectAllToolStripMenuItem
            // 
            this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
            this.selectAllToolStripMenuItem.Size = new System.Drawing.Size(134, 26);
            this.selectAllToolStripMenuItem.Text = "&Select All";
            this.selectAllToolStripMenuItem.Click += new System.EventHandler(this.SelectAllToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(131, 6);
            // 
            // _label
            // 
            this._label.AutoSize = true;
            this._label.Location = new System.Drawing.Point(3, 6);
            this._label.Name = "_label";
            this._label.Size = new System.Drawing.Size(36, 13);
            this._label.TabIndex = 0;
            this._label.Text = "&Note :";
            // 
            // cutToolStripMenuItem
            // 
            this.cutToolStripMenuItem.Image = global::Rallato.Controls.Core.Properties.Resources.cut;
            this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            this.cutToolStripMenuItem.Size = new System.Drawing.Size(134, 26);
            this.cutToolStripMenuItem.Text = "C&ut";
            this.cutToolStripMenuItem.Click += new System.EventHandler(this.CutButton_Click);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Image = global::Rallato.Controls.Core.Properties.Resources.copyClipBoard;
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(134, 26);
            this.copyToolStripMenuItem.Text = "&Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.CopyButton_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Image = global::Rallato.Controls.Core.Properties.Resources.pasteStandard;
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(134, 26);
            this.pasteToolStripMenuItem.Text = "&Paste";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.PasteButton_Click);
            // 
            // insertDateToolStripMenuItem
            // 
            this.insertDateToolStripMenuItem.Image = global::Rallato.Controls.Core.Properties.Resources.InsertDatelineSmall;
            this.insertDateToolStripMenuItem.Name = "insertDateToolStripMenuItem";
            this.insertDateToolStripMenuItem.Size = new System.Drawing.Size(134, 26);
            this.insertDateToolStripMenuItem.Text = "&Insert Date";
            this.insertDateToolStripMenuItem.Click += new System.EventHandler(this.InsertDateButton_Click);
            // 
            // _spellCheckButton
            // 
            this._spellCheckButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._spellCheckButton.Image = global::Rallato.Controls.Core.Properties.Resources.SpellCheck_RewrittenClr;
            this._spellCheckButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._spellCheckButton.Name = "_spellCheckButton";
            this._spellCheckButton.Size = new System.Drawing.Size(24, 24);
            this._spellCheckButton.Text = "Spell Check";
            this._spellCheckButton.ToolTipText = "Check Spelling (Alt + 1)";
            this._spellCheckButton.Click += new System.EventHandler(this.SpellCheckerBtn_Click);
            // 
            // _insertDateButton
            // 
            this._insertDateButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._insertDateButton.Image = global::Rallato.Controls.Core.Properties.Resources.InsertDatelineSmall;
            this._insertDateButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._insertDateButton.Name = "_insertDateButton";
            this._insertDateButton.Size = new System.Drawing.Size(24, 24);
            this._insertDateButton.Text = "Insert Date &Line";
            this._insertDateButton.Click += new System.EventHandler(this.InsertDateButton_Click);
            // 
            // _pasteButton
            // 
            this._pasteButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._pasteButton.Image = global::Rallato.Controls.Core.Properties.Resources.pasteStandard;
            this._pasteButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._pasteButton.Name = "_pasteButton";
            this._pasteButton.Size = new System.Drawing.Size(24, 24);
            this._pasteButton.Text = "Paste [ Ctrl+V ]";
            this._pasteButton.Click += new System.EventHandler(this.PasteButton_Click);
            // 
            // _copyButton
            // 
            this._copyButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._copyButton.Enabled = false;
            this._copyButton.Image = global::Rallato.Controls.Core.Properties.Resources.copyClipBoard;
            this._copyButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._copyButton.Name = "_copyButton";
            this._copyButton.Size = new System.Drawing.Size(24, 24);
            this._copyButton.Text = "Copy [ Ctrl+C ]";
            this._copyButton.Click += new System.EventHandler(this.CopyButton_Click);
            // 
            // _cutButton
            // 
            this._cutButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._cutButton.Enabled = false;
            this._cutButton.Image = global::Rallato.Controls.Core.Properties.Resources.cut;
            this._cutButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._cutButton.Name = "_cutButton";
            this._cutButton.Size = new System.Drawing.Size(24, 24);
            this._cutButton.Text = "Cut  [ Ctrl+X ]";
            this._cutButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._cutButton.Click += new System.EventHandler(this.CutButton_Click);
            // 
            // _eraseButton
            // 
            this._eraseButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._eraseButton.Enabled = false;
            this._eraseButton.Image = global::Rallato.Controls.Core.Properties.Resources.ClearImage;
            this._eraseButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._eraseButton.Name = "_eraseButton";
            this._eraseButton.Size = new System.Drawing.Size(24, 24);
            this._eraseButton.Text = "Clear";
            this._eraseButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._eraseButton.ToolTipText = "Clear";
            this._eraseButton.Visible = false;
            this._eraseButton.Click += new System.EventHandler(this.EraseButton_Click);
            // 
            // _fontSizeDropDownButton
            // 
            this._fontSizeDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._fontSizeDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.xLargeToolStripMenuItem,
            this.largeToolStripMenuItem,
            this.mediumToolStripMenuItem,
            this.smallToolStripMenuItem});
            this._fontSizeDropDownButton.Image = global::Rallato.Controls.Core.Properties.Resources.fontSize;
            this._fontSizeDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._fontSizeDropDownButton.Name = "_fontSizeDropDownButton";
            this._fontSizeDropDownButton.Size = new System.Drawing.Size(33, 24);
            this._fontSizeDropDownButton.Text = "Display Font Size";
            // 
            // xLargeToolStripMenuItem
            // 
            this.xLargeToolStripMenuItem.Name = "xLargeToolStripMenuItem";
            this.xLargeToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.xLargeToolStripMenuItem.Text = "X-Large";
            this.xLargeToolStripMenuItem.Click += new System.EventHandler(this.xLargeFontSize_Click);
            // 
            // largeToolStripMenuItem
            // 
            this.largeToolStripMenuItem.Name = "largeToolStripMenuItem";
            this.largeToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.largeToolStripMenuItem.Text = "Large";
            this.largeToolStripMenuItem.Click += new System.EventHandler(this.largeFontSize_Click);
            // 
            // mediumToolStripMenuItem
            // 
            this.mediumToolStripMenuItem.Name = "mediumToolStripMenuItem";
            this.mediumToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.mediumToolStripMenuItem.Text = "Medium";
            this.mediumToolStripMenuItem.Click += new System.EventHandler(this.mediumFontSize_Click);
            // 
            // smallToolStripMenuItem
            // 
            this.smallToolStripMenuItem.Name = "smallToolStripMenuItem";
            this.smallToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.smallToolStripMenuItem.Text = "Small";
            this.smallToolStripMenuItem.Click += new System.EventHandler(this.smallFontSize_Click);
            // 
            // RichTextEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._label);
            this.Controls.Add(this._richTextBox);
            this.Controls.Add(this._toolStrip);
            this.Name = "RichTextEditor";
            this.Size = new System.Drawing.Size(285, 307);
            this.Load += new System.EventHandler(this.RichTextEditor_Load);
            this._toolStrip.ResumeLayout(false);
            this._toolStrip.PerformLayout();
            this._contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        
        #endregion
    }
}

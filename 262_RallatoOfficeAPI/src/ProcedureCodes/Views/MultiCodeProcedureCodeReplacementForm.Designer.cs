namespace Rallato.Office.API.ProcedureCodes.Views
{
    partial class MultiCodeProcedureCodeReplacementForm
    {
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MultiCodeProcedureCodeReplacementForm));
            Rallato.Controls.Welvavel.CellEditKeyEngine cellEditKeyEngine1 = new Rallato.Controls.Welvavel.CellEditKeyEngine();
            this._footerTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._updateButton = new System.Windows.Forms.Button();
            this._selectReplacementCodeButton = new System.Windows.Forms.Button();
            this._skipAllButton = new System.Windows.Forms.Button();
            this._progresTextBox = new System.Windows.Forms.TextBox();
            this._skipButton = new System.Windows.Forms.Button();
            this._headerLabel = new System.Windows.Forms.Label();
            this._multiCodeInfoPanel = new System.Windows.Forms.Panel();
            this._multiCodeDescriptionTextBox = new System.Windows.Forms.TextBox();
            this._multiCodeTextBox = new System.Windows.Forms.TextBox();
            this._multiCodeDescriptionLabel = new System.Windows.Forms.Label();
            this._multiCodeLabel = new System.Windows.Forms.Label();
            this._hintLabel = new System.Windows.Forms.Label();
            this._middleTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._codesWelvavelControl = new Rallato.Controls.Welvavel.WelvavelControl();
            this._updateColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this._currentCodeColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this._currentDescriptionColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this._fakeOlvColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this._replacementCodeColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this._replacementDescriptionColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this._asteriskColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this._fakeColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this._emptyReplacementCodeRallatoErrorProvider = new Rallato.Controls.Core.Misc.RallatoErrorProvider(this.components);
            this._footerTableLayoutPanel.SuspendLayout();
            this._multiCodeInfoPanel.SuspendLayout();
            this._middleTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._codesWelvavelControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._emptyReplacementCodeRallatoErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // _footerTableLayoutPanel
            // 
            this._footerTableLayoutPanel.AutoSize = true;
            this._footerTableLayoutPanel.ColumnCount = 7;
            this._footerTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._footerTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 70F));
            this._footerTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._footerTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this._footerTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._footerTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._footerTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._footerTableLayoutPanel.Controls.Add(this._updateButton, 2, 0);
            this._footerTableLayoutPanel.Controls.Add(this._selectReplacementCodeButton, 0, 0);
            this._footerTableLayoutPanel.Controls.Add(this._skipAllButton, 5, 0);
            this._footerTableLayoutPanel.Controls.Add(this._progresTextBox, 6, 0);
            this._footerTableLayoutPanel.Controls.Add(this._skipButton, 4, 0);
            this._footerTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._footerTableLayoutPanel.Location = new System.Drawing.Point(5, 311);
            this._footerTableLayoutPanel.Name = "_footerTableLayoutPanel";
            this._footerTableLayoutPanel.RowCount = 1;
            this._footerTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._footerTableLayoutPanel.Size = new System.Drawing.Size(628, 29);
            this._footerTableLayoutPanel.TabIndex = 1;
            // 
            // _updateButton
            // 
            this._updateButton.Location = new System.Drawing.Point(263, 3);
            this._updateButton.Name = "_updateButton";
            this._updateButton.Size = new System.Drawing.Size(75, 23);
            this._updateButton.TabIndex = 3;
            this._updateButton.Text = "&Update";
            this._updateButton.UseVisualStyleBackColor = true;
            // 
            // _selectReplacementCodeButton
            // 
            this._selectReplacementCodeButton.Location = new System.Drawing.Point(3, 3);
            this._selectReplacementCodeButton.Name = "_selectReplacementCodeButton";
            this._selectReplacementCodeButton.Size = new System.Drawing.Size(154, 23);
            this._selectReplacementCodeButton.TabIndex = 2;
            this._selectReplacementCodeButton.Text = "Select &Replacement Code";
            this._selectReplacementCodeButton.UseVisualStyleBackColor = true;
            // 
            // _skipAllButton
            // 
            this._skipAllButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._skipAllButton.Location = new System.Drawing.Point(468, 3);
            this._skipAllButton.Name = "_skipAllButton";
            this._skipAllButton.Size = new System.Drawing.Size(75, 23);
            this._skipAllButton.TabIndex = 5;
            this._skipAllButton.Text = "Skip &All";
            this._skipAllButton.UseVisualStyleBackColor = true;
            // 
            // _progresTextBox
            // 
            this._progresTextBox.Cursor = System.Windows.Forms.Cursors.Arrow;
            this._progresTextBox.Location = new System.Drawing.Point(549, 4);
            this._progresTextBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 3);
            this._progresTextBox.Multiline = true;
            this._progresTextBox.Name = "_progresTextBox";
            this._progresTextBox.ReadOnly = true;
            this._progresTextBox.Size = new System.Drawing.Size(75, 21);
            this._progresTextBox.TabIndex = 4;
            this._progresTextBox.TabStop = false;
            this._progresTextBox.Text = "1/0";
            this._progresTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this._progresTextBox.WordWrap = false;
            // 
            // _skipButton
            // 
            this._skipButton.Location = new System.Drawing.Point(387, 3);
            this._skipButton.Name = "_skipButton";
            this._skipButton.Size = new System.Drawing.Size(75, 23);
            this._skipButton.TabIndex = 4;
            this._skipButton.Text = "&Skip";
            this._skipButton.UseVisualStyleBackColor = true;
            // 
            // _headerLabel
            // 
            this._headerLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this._headerLabel.Location = new System.Drawing.Point(5, 5);
            this._headerLabel.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this._headerLabel.Name = "_headerLabel";
            this._headerLabel.Size = new System.Drawing.Size(628, 76);
            this._headerLabel.TabIndex = 1;
            this._headerLabel.Text = resources.GetString("_headerLabel.Text");
            // 
            // _multiCodeInfoPanel
            // 
            this._multiCodeInfoPanel.AutoSize = true;
            this._multiCodeInfoPanel.Controls.Add(this._multiCodeDescriptionTextBox);
            this._multiCodeInfoPanel.Controls.Add(this._multiCodeTextBox);
            this._multiCodeInfoPanel.Controls.Add(this._multiCodeDescriptionLabel);
            this._multiCodeInfoPanel.Controls.Add(this._multiCodeLabel);
            this._multiCodeInfoPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._multiCodeInfoPanel.Location = new System.Drawing.Point(3, 3);
            this._multiCodeInfoPanel.Name = "_multiCodeInfoPanel";
            this._multiCodeInfoPanel.Size = new System.Drawing.Size(622, 23);
            this._multiCodeInfoPanel.TabIndex = 2;
            // 
            // _multiCodeDescriptionTextBox
            // 
            this._multiCodeDescriptionTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._multiCodeDescriptionTextBox.Cursor = System.Windows.Forms.Cursors.Arrow;
            this._multiCodeDescriptionTextBox.Location = new System.Drawing.Point(292, 0);
            this._multiCodeDescriptionTextBox.Name = "_multiCodeDescriptionTextBox";
            this._multiCodeDescriptionTextBox.ReadOnly = true;
            this._multiCodeDescriptionTextBox.Size = new System.Drawing.Size(329, 20);
            this._multiCodeDescriptionTextBox.TabIndex = 2;
            this._multiCodeDescriptionTextBox.TabStop = false;
            this._multiCodeDescriptionTextBox.WordWrap = false;
            // 
            // _multiCodeTextBox
            // 
            this._multiCodeTextBox.Cursor = System.Windows.Forms.Cursors.Arrow;
            this._multiCodeTextBox.Location = new System.Drawing.Point(68, 0);
            this._multiCodeTextBox.Name = "_multiCodeTextBox";
            this._multiCodeTextBox.ReadOnly = true;
            this._multiCodeTextBox.Size = new System.Drawing.Size(91, 20);
            this._multiCodeTextBox.TabIndex = 1;
            this._multiCodeTextBox.TabStop = false;
            this._multiCodeTextBox.WordWrap = false;
            // 
            // _multiCodeDescriptionLabel
            // 
            this._multiCodeDescriptionLabel.AutoSize = true;
            this._multiCodeDescriptionLabel.Location = new System.Drawing.Point(226, 3);
            this._multiCodeDescriptionLabel.Name = "_multiCodeDescriptionLabel";
            this._multiCodeDescriptionLabel.Size = new System.Drawing.Size(63, 13);
            this._multiCodeDescriptionLabel.TabIndex = 1;
            this._multiCodeDescriptionLabel.Text = "Description:";
            // 
            // _multiCodeLabel
            // 
            this._multiCodeLabel.AutoSize = true;
            this._multiCodeLabel.Location = new System.Drawing.Point(3, 3);
            this._multiCodeLabel.Name = "_multiCodeLabel";
            this._multiCodeLabel.Size = new System.Drawing.Size(59, 13);
            this._multiCodeLabel.TabIndex = 0;
            this._multiCodeLabel.Text = "Multi-code:";
            // 
            // _hintLabel
            // 
            this._hintLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._hintLabel.Location = new System.Drawing.Point(8, 202);
            this._hintLabel.Margin = new System.Windows.Forms.Padding(8, 5, 3, 15);
            this._hintLabel.Name = "_hintLabel";
            this._hintLabel.Size = new System.Drawing.Size(617, 13);
            this._hintLabel.TabIndex = 4;
            this._hintLabel.Text = "*Indicated that there is more than one {0} replacement code";
            // 
            // _middleTableLayoutPanel
            // 
            this._middleTableLayoutPanel.AutoSize = true;
            this._middleTableLayoutPanel.ColumnCount = 1;
            this._middleTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._middleTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._middleTableLayoutPanel.Controls.Add(this._codesWelvavelControl, 0, 1);
            this._middleTableLayoutPanel.Controls.Add(this._multiCodeInfoPanel, 0, 0);
            this._middleTableLayoutPanel.Controls.Add(this._hintLabel, 0, 2);
            this._middleTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._middleTableLayoutPanel.Location = new System.Drawing.Point(5, 81);
            this._middleTableLayoutPanel.Name = "_middleTableLayoutPanel";
            this._middleTableLayoutPanel.RowCount = 3;
            this._middleTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._middleTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._middleTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._middleTableLayoutPanel.Size = new System.Drawing.Size(628, 230);
            this._middleTableLayoutPanel.TabIndex = 0;
            // 
            // _codesWelvavelControl
            // 
            this._codesWelvavelControl.AllColumns.Add(this._updateColumn);
            this._codesWelvavelControl.AllColumns.Add(this._currentCodeColumn);
            this._codesWelvavelControl.AllColumns.Add(this._currentDescriptionColumn);
            this._codesWelvavelControl.AllColumns.Add(this._fakeOlvColumn);
            this._codesWelvavelControl.AllColumns.Add(this._replacementCodeColumn);
            this._codesWelvavelControl.AllColumns.Add(this._replacementDescriptionColumn);
            this._codesWelvavelControl.AllColumns.Add(this._asteriskColumn);
            this._codesWelvavelControl.AlternateRowBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(248)))), ((int)(((byte)(249)))));
            this._codesWelvavelControl.CellEditEnterChangesRows = true;
            this._codesWelvavelControl.CellEditKeyEngine = cellEditKeyEngine1;
            this._codesWelvavelControl.CheckBoxes = false;
            this._codesWelvavelControl.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._updateColumn,
            this._currentCodeColumn,
            this._currentDescriptionColumn,
            this._fakeOlvColumn,
            this._replacementCodeColumn,
            this._replacementDescriptionColumn,
            this._asteriskColumn});
            this._codesWelvavelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._codesWelvavelControl.FocusedItem = null;
            this._codesWelvavelControl.FullRowSelect = true;
            this._codesWelvavelControl.GrandTotalTextDefault = null;
            this._codesWelvavelControl.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
            this._codesWelvavelControl.HighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
            this._codesWelvavelControl.HighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
            this._codesWelvavelControl.Location = new System.Drawing.Point(3, 32);
            this._codesWelvavelControl.Margin = new System.Windows.Forms.Padding(3, 3, 4, 3);
            this._codesWelvavelControl.MultiRowSelect = false;
            this._codesWelvavelControl.Name = "_codesWelvavelControl";
            this._codesWelvavelControl.RowHeight = -1;
            this._codesWelvavelControl.ShowCommandMenuOnRightClick = true;
            this._codesWelvavelControl.ShowGroups = false;
            this._codesWelvavelControl.Size = new System.Drawing.Size(621, 162);
            this._codesWelvavelControl.SubTotalTextDefault = null;
            this._codesWelvavelControl.TabIndex = 0;
            this._codesWelvavelControl.TileSize = new System.Drawing.Size(0, 0);
            this._codesWelvavelControl.UnfocusedHighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
            this._codesWelvavelControl.UnfocusedHighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
            this._codesWelvavelControl.UseAlternatingBackColors = true;
            this._codesWelvavelControl.UseCellFormatEvents = true;
            this._codesWelvavelControl.View = System.Windows.Forms.View.Details;
            this._codesWelvavelControl.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.OnCodeMouseDoubleClick);
            this._codesWelvavelControl.SelectionChanged += new System.EventHandler(this.OnCodeSelectionChanged);
            this._codesWelvavelControl.FormatCell += new System.EventHandler<Rallato.Controls.Welvavel.FormatCellEventArgs>(this.OnCodeCellFormat);
            this._codesWelvavelControl.CellToolTipShowing += new System.EventHandler<Rallato.Controls.Welvavel.ToolTipShowingEventArgs>(this.OnCodeCellTooltipShowing);
            // 
            // _updateColumn
            // 
            this._updateColumn.AspectName = "IsSelected";
            this._updateColumn.AspectToStringFormat = " ";
            this._updateColumn.CellPadding = new System.Drawing.Rectangle(5, 0, 0, 0);
            this._updateColumn.CheckBoxes = true;
            this._updateColumn.HeaderCheckBox = true;
            this._updateColumn.HeaderCheckState = System.Windows.Forms.CheckState.Checked;
            this._updateColumn.MinimumWidth = 15;
            this._updateColumn.Searchable = false;
            this._updateColumn.Text = "Update";
            this._updateColumn.Width = 50;
            // 
            // _currentCodeColumn
            // 
            this._currentCodeColumn.AspectName = "CurrentCode";
            this._currentCodeColumn.MinimumWidth = 3;
            this._currentCodeColumn.Text = "Current Code";
            this._currentCodeColumn.Width = 80;
            // 
            // _currentDescriptionColumn
            // 
            this._currentDescriptionColumn.AspectName = "CurrentDescription";
            this._currentDescriptionColumn.FillsFreeSpace = true;
            this._currentDescriptionColumn.MinimumWidth = 3;
            this._currentDescriptionColumn.Text = "Description";
            this._currentDescriptionColumn.Width = 173;
            // 
            // _fakeOlvColumn
            // 
            this._fakeOlvColumn.HeaderCheckBox = true;
            this._fakeOlvColumn.Hideable = false;
            this._fakeOlvColumn.IsEditable = false;
            this._fakeOlvColumn.MaximumWidth = 1;
            this._fakeOlvColumn.MinimumWidth = 1;
            this._fakeOlvColumn.Searchable = false;
            this._fakeOlvColumn.Sortable = false;
            this._fakeOlvColumn.Text = "";
            this._fakeOlvColumn.Width = 1;
            // 
            // _replacementCodeColumn
            // 
            this._replacementCodeColumn.AspectName = "NewCode";
            this._replacementCodeColumn.MinimumWidth = 3;
            this._replacementCodeColumn.Text = "Replacement Code";
            this._replacementCodeColumn.Width = 120;
            // 
            // _replacementDescriptionColumn
            // 
            this._replacementDescriptionColumn.AspectName = "NewDescription";
            this._replacementDescriptionColumn.FillsFreeSpace = true;
            this._replacementDescriptionColumn.MinimumWidth = 3;
            this._replacementDescriptionColumn.Text = "Description";
            this._replacementDescriptionColumn.Width = 173;
            // 
            // _asteriskColumn
            // 
            this._asteriskColumn.AspectName = "HasAdditionalReplacements";
            this._asteriskColumn.MaximumWidth = 20;
            this._asteriskColumn.MinimumWidth = 20;
            this._asteriskColumn.Text = "*";
            this._asteriskColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this._asteriskColumn.Width = 20;
            // 
            // _fakeColumn
            // 
            this._fakeColumn.Hideable = false;
            this._fakeColumn.IsEditable = false;
            this._fakeColumn.MaximumWidth = 5;
            this._fakeColumn.MinimumWidth = 5;
            this._fakeColumn.Searchable = false;
            this._fakeColumn.Sortable = false;
            this._fakeColumn.Text = "";
            this._fakeColumn.UseFiltering = false;
            this._fakeColumn.Width = 5;
            // 
            // _emptyReplacementCodeRallatoErrorProvider
            // 
            this._emptyReplacementCodeRallatoErrorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this._emptyReplacementCodeRallatoErrorProvider.ContainerControl = this;
            this._emptyReplacementCodeRallatoErrorProvider.Icon = ((System.Drawing.Icon)(resources.GetObject("_emptyReplacementCodeRallatoErrorProvider.Icon")));
            // 
            // MultiCodeProcedureCodeReplacementForm
            // 
            this.AcceptButton = this._updateButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._skipAllButton;
            this.ClientSize = new System.Drawing.Size(638, 345);
            this.Controls.Add(this._middleTableLayoutPanel);
            this.Controls.Add(this._footerTableLayoutPanel);
            this.Controls.Add(this._headerLabel);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MultiCodeProcedureCodeReplacementForm";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select Replacement {0} Code";
            this._footerTableLayoutPanel.ResumeLayout(false);
            this._footerTableLayoutPanel.PerformLayout();
            this._multiCodeInfoPanel.ResumeLayout(false);
            this._multiCodeInfoPanel.PerformLayout();
            this._middleTableLayoutPanel.ResumeLayout(false);
            this._middleTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._codesWelvavelControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._emptyReplacementCodeRallatoErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Rallato.Controls.Welvavel.WelvavelControl _codesWelvavelControl;
        private System.Windows.Forms.TableLayoutPanel _footerTableLayoutPanel;
        private System.Windows.Forms.Label _headerLabel;
        private System.Windows.Forms.Panel _multiCodeInfoPanel;
        private System.Windows.Forms.TextBox _multiCodeTextBox;
        private System.Windows.Forms.Label _multiCodeLabel;
        private System.Windows.Forms.TextBox _multiCodeDescriptionTextBox;
        private System.Windows.Forms.Label _multiCodeDescriptionLabel;
        private System.Windows.Forms.Label _hintLabel;
        private System.Windows.Forms.Button _skipButton;
        private System.Windows.Forms.TextBox _progresTextBox;
        private System.Windows.Forms.Button _skipAllButton;
        private System.Windows.Forms.Button _selectReplacementCodeButton;
        private Rallato.Controls.Welvavel.OLVColumn _updateColumn;
        private Rallato.Controls.Welvavel.OLVColumn _currentCodeColumn;
        private Rallato.Controls.Welvavel.OLVColumn _currentDescriptionColumn;
        private Rallato.Controls.Welvavel.OLVColumn _fakeColumn;
        private Rallato.Controls.Welvavel.OLVColumn _replacementCodeColumn;
        private Rallato.Controls.Welvavel.OLVColumn _replacementDescriptionColumn;
        private Rallato.Controls.Welvavel.OLVColumn _asteriskColumn;
        private System.Windows.Forms.TableLayoutPanel _middleTableLayoutPanel;
        private System.Windows.Forms.Button _updateButton;
        private Rallato.Controls.Welvavel.OLVColumn _fakeOlvColumn;
        private Rallato.Controls.Core.Misc.RallatoErrorProvider _emptyReplacementCodeRallatoErrorProvider;
    }
}

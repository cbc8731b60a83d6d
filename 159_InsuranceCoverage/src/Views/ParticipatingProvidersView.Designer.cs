using Rallato.Controls.Welvavel;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace InsuranceCoverage.Views
{
    public partial class ParticipatingProvidersView
    {
        private IContainer components;
        private Button addButton;
        private Button addAllButton;
        private Button removeButton;
        private Button removeAllButton;
        private Button SaveButton;
        private Button cancelButton;
        private OLVColumn IdColumn2;
        private OLVColumn NameColumn2;
        private OLVColumn StatusColumn2;
        private OLVColumn IdColumn;
        private OLVColumn NameColumn;
        private OLVColumn StatusColumn;
        private CheckBox participationAppliesCB;
        private WelvavelControl participatingWelvavelControl;
        private WelvavelControl nonParticipatingWelvavelControl;
        private Label label1;
        private Label label2;
        private SearchBar searchBar;

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            CellEditKeyEngine cellEditKeyEngine1 = new CellEditKeyEngine();
            CellEditKeyEngine cellEditKeyEngine2 = new CellEditKeyEngine();
            participationAppliesCB = new CheckBox();
            addButton = new Button();
            removeButton = new Button();
            addAllButton = new Button();
            removeAllButton = new Button();
            SaveButton = new Button();
            cancelButton = new Button();
            participatingWelvavelControl = new WelvavelControl();
            IdColumn2 = new OLVColumn();
            NameColumn2 = new OLVColumn();
            StatusColumn2 = new OLVColumn();
            label1 = new Label();
            label2 = new Label();
            searchBar = new SearchBar();
            nonParticipatingWelvavelControl = new WelvavelControl();
            IdColumn = new OLVColumn();
            NameColumn = new OLVColumn();
            StatusColumn = new OLVColumn();
            ((ISupportInitialize)participatingWelvavelControl).BeginInit();
            ((ISupportInitialize)nonParticipatingWelvavelControl).BeginInit();
            SuspendLayout();
            participationAppliesCB.AutoSize = true;
            participationAppliesCB.Location = new Point(12, 12);
            participationAppliesCB.Name = "participationAppliesCB";
            participationAppliesCB.Size = new Size(215, 17);
            participationAppliesCB.TabIndex = 0;
            participationAppliesCB.Text = "&Provider participation applies to this plan";
            participationAppliesCB.UseVisualStyleBackColor = true;
            participationAppliesCB.CheckedChanged += new EventHandler(participationAppliesCB_CheckedChanged);
            addButton.Location = new Point(268, 126);
            addButton.Name = "addButton";
            addButton.Size = new Size(75, 23);
            addButton.TabIndex = 4;
            addButton.Text = "&Add";
            addButton.UseVisualStyleBackColor = true;
            addButton.Click += new EventHandler(addButton_Click);
            removeButton.Location = new Point(268, 155);
            removeButton.Name = "removeButton";
            removeButton.Size = new Size(75, 23);
            removeButton.TabIndex = 5;
            removeButton.Text = "R&emove";
            removeButton.UseVisualStyleBackColor = true;
            removeButton.Click += new EventHandler(removeButton_Click);
            addAllButton.Location = new Point(268, 204);
            addAllButton.Name = "addAllButton";
            addAllButton.Size = new Size(75, 23);
            addAllButton.TabIndex = 6;
            addAllButton.Text = "A&dd All";
            addAllButton.UseVisualStyleBackColor = true;
            addAllButton.Click += new EventHandler(addAllButton_Click);
            removeAllButton.Location = new Point(268, 233);
            removeAllButton.Name = "removeAllButton";
            removeAllButton.Size = new Size(75, 23);
            removeAllButton.TabIndex = 7;
            removeAllButton.Text = "Re&move All";
            removeAllButton.UseVisualStyleBackColor = true;
            removeAllButton.Click += new EventHandler(removeAllButton_Click);
            SaveButton.Location = new Point(443, 418);
            SaveButton.Name = "SaveButton";
            SaveButton.Size = new Size(75, 23);
            SaveButton.TabIndex = 10;
            SaveButton.Text = "Save";
            SaveButton.UseVisualStyleBackColor = true;
            SaveButton.Click += new EventHandler(SaveButton_Click);
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new Point(524, 418);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new Size(75, 23);
            cancelButton.TabIndex = 11;
            cancelButton.Text = "Cancel";
            cancelButton.UseVisualStyleBackColor = true;
            cancelButton.Click += new EventHandler(cancelButton_Click);
            participatingWelvavelControl.AllColumns.Add(IdColumn2);
            participatingWelvavelControl.AllColumns.Add(NameColumn2);
            participatingWelvavelControl.AllColumns.Add(StatusColumn2);
            participatingWelvavelControl.CellEditEnterChangesRows = true;
            participatingWelvavelControl.CellEditKeyEngine = cellEditKeyEngine1;
            participatingWelvavelControl.CheckBoxes = false;
            participatingWelvavelControl.Columns.AddRange(new System.Windows.Forms.ColumnHeader[3]
            {
        IdColumn2,
        NameColumn2,
        StatusColumn2
            });
            participatingWelvavelControl.FocusedItem = (ListViewItem)null;
            participatingWelvavelControl.FullRowSelect = true;
            participatingWelvavelControl.GrandTotalTextDefault = (string)null;
            participatingWelvavelControl.HeaderStyle = ColumnHeaderStyle.Clickable;
            participatingWelvavelControl.LastColumnFillsFreeSpace = true;
            participatingWelvavelControl.Location = new Point(349, 61);
            participatingWelvavelControl.LowLevelScroll = new Point(0, 0);
            participatingWelvavelControl.MultiRowSelect = true;
            participatingWelvavelControl.Name = "participatingWelvavelControl";
            participatingWelvavelControl.RowHeight = -1;
            participatingWelvavelControl.ShowCommandMenuOnRightClick = true;
            participatingWelvavelControl.ShowFilterMenuOnRightClick = false;
            participatingWelvavelControl.ShowGroups = false;
            participatingWelvavelControl.Size = new Size(250, 343);
            participatingWelvavelControl.SubTotalTextDefault = (string)null;
            participatingWelvavelControl.TabIndex = 9;
            participatingWelvavelControl.TileSize = new Size(0, 0);
            participatingWelvavelControl.View = System.Windows.Forms.View.Details;
            participatingWelvavelControl.SelectedIndexChanged += new EventHandler(participatingWelvavelControl_SelectedIndexChanged);
            IdColumn2.AspectName = "ProviderId";
            IdColumn2.MinimumWidth = 3;
            IdColumn2.Text = "ID";
            NameColumn2.AspectName = "LastNameFirstName";
            NameColumn2.MinimumWidth = 3;
            NameColumn2.Text = "Name";
            NameColumn2.Width = 125;
            StatusColumn2.AspectName = "Status";
            StatusColumn2.FillsFreeSpace = true;
            StatusColumn2.MinimumWidth = 3;
            StatusColumn2.Text = "Status";
            StatusColumn2.Width = 61;
            label1.AutoSize = true;
            label1.Location = new Point(12, 43);
            label1.Name = "label1";
            label1.Size = new Size(88, 13);
            label1.TabIndex = 2;
            label1.Text = "&Non-Participating";
            label2.AutoSize = true;
            label2.Location = new Point(346, 43);
            label2.Name = "label2";
            label2.Size = new Size(65, 13);
            label2.TabIndex = 8;
            label2.Text = "Pa&rticipating";
            searchBar.BoundControl = participatingWelvavelControl;
            searchBar.ClearSelectionOnSearch = true;
            searchBar.CueText = "Search";
            searchBar.Location = new Point(458, 12);
            searchBar.Name = "searchBar";
            searchBar.Size = new Size(140, 20);
            searchBar.TabIndex = 1;
            nonParticipatingWelvavelControl.AllColumns.Add(IdColumn);
            nonParticipatingWelvavelControl.AllColumns.Add(NameColumn);
            nonParticipatingWelvavelControl.AllColumns.Add(StatusColumn);
            nonParticipatingWelvavelControl.CellEditEnterChangesRows = true;
            nonParticipatingWelvavelControl.CellEditKeyEngine = cellEditKeyEngine2;
            nonParticipatingWelvavelControl.CheckBoxes = false;
            nonParticipatingWelvavelControl.Columns.AddRange(new System.Windows.Forms.ColumnHeader[3]
            {
        IdColumn,
        NameColumn,
        StatusColumn
            });
            nonParticipatingWelvavelControl.FocusedItem = (ListViewItem)null;
            nonParticipatingWelvavelControl.FullRowSelect = true;
            nonParticipatingWelvavelControl.GrandTotalTextDefault = (string)null;
            nonParticipatingWelvavelControl.HeaderStyle = ColumnHeaderStyle.Clickable;
            nonParticipatingWelvavelControl.LastColumnFillsFreeSpace = true;
            nonParticipatingWelvavelControl.Location = new Point(12, 61);
            nonParticipatingWelvavelControl.LowLevelScroll = new Point(0, 0);
            nonParticipatingWelvavelControl.MultiRowSelect = true;
            nonParticipatingWelvavelControl.Name = "nonParticipatingWelvavelControl";
            nonParticipatingWelvavelControl.RowHeight = -1;
            nonParticipatingWelvavelControl.ShowCommandMenuOnRightClick = true;
            nonParticipatingWelvavelControl.ShowFilterMenuOnRightClick = false;
            nonParticipatingWelvavelControl.ShowGroups = false;
            nonParticipatingWelvavelControl.Size = new Size(250, 343);
            nonParticipatingWelvavelControl.SubTotalTextDefault = (string)null;
            nonParticipatingWelvavelControl.TabIndex = 3;
            nonParticipatingWelvavelControl.TileSize = new Size(0, 0);
            nonParticipatingWelvavelControl.View = System.Windows.Forms.View.Details;
            nonParticipatingWelvavelControl.SelectedIndexChanged += new EventHandler(nonParticipatingWelvavelControl_SelectedIndexChanged);
            IdColumn.AspectName = "ProviderId";
            IdColumn.MinimumWidth = 3;
            IdColumn.Text = "ID";
            NameColumn.AspectName = "LastNameFirstName";
            NameColumn.MinimumWidth = 3;
            NameColumn.Text = "Name";
            NameColumn.Width = 125;
            StatusColumn.AspectName = "Status";
            StatusColumn.MinimumWidth = 3;
            StatusColumn.Text = "Status";
            StatusColumn.Width = 61;
            AcceptButton = (IButtonControl)SaveButton;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            CancelButton = (IButtonControl)cancelButton;
            ClientSize = new Size(610, 450);
            ControlBox = false;
            Controls.Add((Control)nonParticipatingWelvavelControl);
            Controls.Add((Control)searchBar);
            Controls.Add((Control)label2);
            Controls.Add((Control)label1);
            Controls.Add((Control)participatingWelvavelControl);
            Controls.Add((Control)cancelButton);
            Controls.Add((Control)SaveButton);
            Controls.Add((Control)removeAllButton);
            Controls.Add((Control)addAllButton);
            Controls.Add((Control)removeButton);
            Controls.Add((Control)addButton);
            Controls.Add((Control)participationAppliesCB);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            HelpButton = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = nameof(ParticipatingProvidersView);
            ShowIcon = false;
            ShowInTaskbar = false;
            SizeGripStyle = SizeGripStyle.Hide;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Select Participating Providers";
            Load += new EventHandler(ParticipatingProvidersView_Load);
            ((ISupportInitialize)participatingWelvavelControl).EndInit();
            ((ISupportInitialize)nonParticipatingWelvavelControl).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}

using Rallato.Controls;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Rallato.Questionnaire
{
    public partial class SelectQForm : Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Button OkButton;
        private Button cancelButton;
        private Rallato.Controls.Welvavel.WelvavelControl formListView;
        private Rallato.Controls.Welvavel.OLVColumn formNameColumn;
        private Rallato.Controls.Welvavel.OLVColumn activeColumn;
        private Rallato.Controls.Welvavel.OLVColumn dateColumn;
        private Rallato.Controls.Welvavel.OLVColumn formIdColumn;
        private Rallato.Controls.Welvavel.OLVColumn typeColumn;
        private Rallato.Controls.Welvavel.OLVColumn categoryColumn;
        private Rallato.Controls.Welvavel.OLVColumn expirationColumn;
        private Rallato.Controls.Welvavel.SearchBar searchBar1;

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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.OkButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.searchBar1 = new Rallato.Controls.Welvavel.SearchBar();
            this.formListView = new Rallato.Controls.Welvavel.WelvavelControl();
            this.formNameColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this.activeColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this.dateColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this.formIdColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this.typeColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this.categoryColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this.expirationColumn = new Rallato.Controls.Welvavel.OLVColumn();
            ((System.ComponentModel.ISupportInitialize)(this.formListView)).BeginInit();
            this.SuspendLayout();
            // 
            // OkButton
            // 
            this.OkButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.OkButton.Location = new System.Drawing.Point(311, 233);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new System.Drawing.Size(75, 23);
            this.OkButton.TabIndex = 0;
            this.OkButton.Text = "OK";
            this.OkButton.UseVisualStyleBackColor = true;
            this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(392, 233);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // searchBar1
            // 
            this.searchBar1.BoundControl = this.formListView;
            this.searchBar1.Location = new System.Drawing.Point(12, 9);
            this.searchBar1.Name = "searchBar1";
            this.searchBar1.Size = new System.Drawing.Size(140, 20);
            this.searchBar1.TabIndex = 3;
            // 
            // formListView
            // 
            this.formListView.AllColumns.Add(this.formNameColumn);
            this.formListView.AllColumns.Add(this.activeColumn);
            this.formListView.AllColumns.Add(this.dateColumn);
            this.formListView.AllColumns.Add(this.formIdColumn);
            this.formListView.AllColumns.Add(this.typeColumn);
            this.formListView.AllColumns.Add(this.categoryColumn);
            this.formListView.AllColumns.Add(this.expirationColumn);
            this.formListView.AlternateRowBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(248)))), ((int)(((byte)(249)))));
            this.formListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.formListView.CellEditEnterChangesRows = true;
            this.formListView.CheckBoxes = false;
            this.formListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.formNameColumn});
            this.formListView.Cursor = System.Windows.Forms.Cursors.Default;
            this.formListView.FullRowSelect = true;
            this.formListView.GrandTotalTextDefault = null;
            this.formListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
            this.formListView.HighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
            this.formListView.HighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
            this.formListView.LastColumnFillsFreeSpace = true;
            this.formListView.Location = new System.Drawing.Point(12, 35);
            this.formListView.MultiRowSelect = false;
            this.formListView.Name = "formListView";
            this.formListView.ShowGroups = false;
            this.formListView.Size = new System.Drawing.Size(455, 192);
            this.formListView.SubTotalTextDefault = null;
            this.formListView.TabIndex = 2;
            this.formListView.TileSize = new System.Drawing.Size(0, 0);
            this.formListView.UnfocusedHighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
            this.formListView.UnfocusedHighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
            this.formListView.UseAlternatingBackColors = true;
            this.formListView.View = System.Windows.Forms.View.Details;
            this.formListView.DoubleClick += new System.EventHandler(this.OkButton_Click);
            // 
            // formNameColumn
            // 
            this.formNameColumn.AspectName = "FormName";
            this.formNameColumn.IsEditable = false;
            this.formNameColumn.MinimumWidth = 60;
            this.formNameColumn.Text = "Form Name";
            this.formNameColumn.Width = 451; 
            // 
            // activeColumn
            // 
            this.activeColumn.AspectName = "IsActive";
            this.activeColumn.DisplayIndex = 1;
            this.activeColumn.IsVisible = false;
            this.activeColumn.MinimumWidth = 60;
            this.activeColumn.Text = "Active";
            // 
            // dateColumn
            // 
            this.dateColumn.AspectName = "VersionDate";
            this.dateColumn.AspectToStringFormat = "{0:d}";
            this.dateColumn.DisplayIndex = 2;
            this.dateColumn.IsEditable = false;
            this.dateColumn.IsVisible = false;
            this.dateColumn.MinimumWidth = 60;
            this.dateColumn.Text = "Date";
            // 
            // formIdColumn
            // 
            this.formIdColumn.AspectName = "FormId";
            this.formIdColumn.DisplayIndex = 3;
            this.formIdColumn.IsVisible = false;
            this.formIdColumn.MinimumWidth = 60;
            this.formIdColumn.Text = "Form ID";
            // 
            // typeColumn
            // 
            this.typeColumn.AspectName = "RespondentTypeString";
            this.typeColumn.DisplayIndex = 4;
            this.typeColumn.IsVisible = false;
            this.typeColumn.MinimumWidth = 60;
            this.typeColumn.Text = "Type";
            // 
            // categoryColumn
            // 
            this.categoryColumn.AspectName = "CategoryString";
            this.categoryColumn.DisplayIndex = 5;
            this.categoryColumn.IsEditable = false;
            this.categoryColumn.IsVisible = false;
            this.categoryColumn.MinimumWidth = 60;
            this.categoryColumn.Text = "Category";
            this.categoryColumn.Width = 90; 
            // 
            // expirationColumn
            // 
            this.expirationColumn.AspectName = "Expiration";
            this.expirationColumn.DisplayIndex = 6;
            this.expirationColumn.IsEditable = false;
            this.expirationColumn.IsVisible = false;
            this.expirationColumn.MinimumWidth = 60;
            this.expirationColumn.Text = "Expiration";
            // 
            // SelectQForm
            // 
            this.AcceptButton = this.OkButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(479, 266);
            this.Controls.Add(this.searchBar1);
            this.Controls.Add(this.formListView);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.OkButton);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectQForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Select Questionnaire Form";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SelectQForm_FormClosed);
            this.Load += new System.EventHandler(this.SelectQForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.formListView)).EndInit();
            this.ResumeLayout(false);
        }
    }
}

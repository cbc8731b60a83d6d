namespace Pelnero.Family.Views.PatientArchive
{
    partial class PatientArchiveInsuranceCheckView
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
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Rallato.Controls.Welvavel.CellEditKeyEngine cellEditKeyEngine1 = new Rallato.Controls.Welvavel.CellEditKeyEngine();
            this._headerlabel = new System.Windows.Forms.Label();
            this._familyCheckLabel = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this._insuranceUsersList = new Rallato.Controls.Welvavel.WelvavelControl();
            this._insuranceUsersNameColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this._guarantorHintLabel = new System.Windows.Forms.Label();
            this.flowLayoutPanel1.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this._insuranceUsersList ) ).BeginInit();
            this.SuspendLayout();
            // 
            // _headerlabel
            // 
            this._headerlabel.AutoSize = true;
            this._headerlabel.Location = new System.Drawing.Point( 21, 18 );
            this._headerlabel.Margin = new System.Windows.Forms.Padding( 3, 18, 3, 0 );
            this._headerlabel.Name = "_headerlabel";
            this._headerlabel.Size = new System.Drawing.Size( 139, 13 );
            this._headerlabel.TabIndex = 0;
            this._headerlabel.Text = "<Insurance check warning>";
            // 
            // _familyCheckLabel
            // 
            this._familyCheckLabel.AutoSize = true;
            this._familyCheckLabel.Location = new System.Drawing.Point( 21, 49 );
            this._familyCheckLabel.Margin = new System.Windows.Forms.Padding( 3, 18, 3, 0 );
            this._familyCheckLabel.Name = "_familyCheckLabel";
            this._familyCheckLabel.Size = new System.Drawing.Size( 150, 13 );
            this._familyCheckLabel.TabIndex = 1;
            this._familyCheckLabel.Text = "<Family insurance check text>";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add( this._headerlabel );
            this.flowLayoutPanel1.Controls.Add( this._familyCheckLabel );
            this.flowLayoutPanel1.Controls.Add( this._insuranceUsersList );
            this.flowLayoutPanel1.Controls.Add( this._guarantorHintLabel );
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel1.Location = new System.Drawing.Point( 0, 0 );
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Padding = new System.Windows.Forms.Padding( 18, 0, 0, 0 );
            this.flowLayoutPanel1.Size = new System.Drawing.Size( 608, 340 );
            this.flowLayoutPanel1.TabIndex = 4;
            this.flowLayoutPanel1.WrapContents = false;
            // 
            // _insuranceUsersList
            // 
            this._insuranceUsersList.AllColumns.Add( this._insuranceUsersNameColumn );
            this._insuranceUsersList.AlternateRowBackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 238 ) ) ) ), ( (int)( ( (byte)( 248 ) ) ) ), ( (int)( ( (byte)( 249 ) ) ) ) );
            this._insuranceUsersList.CellEditEnterChangesRows = true;
            this._insuranceUsersList.CellEditKeyEngine = cellEditKeyEngine1;
            this._insuranceUsersList.CheckBoxes = false;
            this._insuranceUsersList.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
            this._insuranceUsersNameColumn} );
            this._insuranceUsersList.FocusedItem = null;
            this._insuranceUsersList.FullRowSelect = false;
            this._insuranceUsersList.GrandTotalTextDefault = null;
            this._insuranceUsersList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this._insuranceUsersList.HighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
            this._insuranceUsersList.HighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
            this._insuranceUsersList.HighlightSelectedItemWhenDisabled = true;
            this._insuranceUsersList.Location = new System.Drawing.Point( 36, 80 );
            this._insuranceUsersList.Margin = new System.Windows.Forms.Padding( 18, 18, 3, 3 );
            this._insuranceUsersList.MultiRowSelect = false;
            this._insuranceUsersList.Name = "_insuranceUsersList";
            this._insuranceUsersList.ShowGroups = false;
            this._insuranceUsersList.Size = new System.Drawing.Size( 220, 157 );
            this._insuranceUsersList.SubTotalTextDefault = null;
            this._insuranceUsersList.TabIndex = 3;
            this._insuranceUsersList.TileSize = new System.Drawing.Size( 0, 0 );
            this._insuranceUsersList.UnfocusedHighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
            this._insuranceUsersList.UnfocusedHighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
            this._insuranceUsersList.UseAlternatingBackColors = true;
            this._insuranceUsersList.UseCellFormatEvents = true;
            this._insuranceUsersList.View = System.Windows.Forms.View.Details;
            this._insuranceUsersList.FormatCell += new System.EventHandler<Rallato.Controls.Welvavel.FormatCellEventArgs>( this.OnInsuranceUsersCellFormat );
            // 
            // _insuranceUsersNameColumn
            // 
            this._insuranceUsersNameColumn.AspectName = "";
            this._insuranceUsersNameColumn.FillsFreeSpace = true;
            this._insuranceUsersNameColumn.Hideable = false;
            this._insuranceUsersNameColumn.MinimumWidth = 3;
            this._insuranceUsersNameColumn.Text = "Family Members";
            this._insuranceUsersNameColumn.Width = 216;
            // 
            // _guarantorHintLabel
            // 
            this._guarantorHintLabel.AutoSize = true;
            this._guarantorHintLabel.Location = new System.Drawing.Point( 36, 248 );
            this._guarantorHintLabel.Margin = new System.Windows.Forms.Padding( 18, 8, 3, 3 );
            this._guarantorHintLabel.Name = "_guarantorHintLabel";
            this._guarantorHintLabel.Size = new System.Drawing.Size( 84, 13 );
            this._guarantorHintLabel.TabIndex = 2;
            this._guarantorHintLabel.Text = "<guarantor hint>";
            // 
            // PatientArchiveInsuranceCheckView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoSize = true;
            this.Controls.Add( this.flowLayoutPanel1 );
            this.MinimumSize = new System.Drawing.Size( 0, 340 );
            this.Name = "PatientArchiveInsuranceCheckView";
            this.Size = new System.Drawing.Size( 608, 340 );
            this.flowLayoutPanel1.ResumeLayout( false );
            this.flowLayoutPanel1.PerformLayout();
            ( (System.ComponentModel.ISupportInitialize)( this._insuranceUsersList ) ).EndInit();
            this.ResumeLayout( false );

        }

        #endregion

        private System.Windows.Forms.Label _headerlabel;
        private System.Windows.Forms.Label _familyCheckLabel;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private Rallato.Controls.Welvavel.WelvavelControl _insuranceUsersList;
        private System.Windows.Forms.Label _guarantorHintLabel;
        private Rallato.Controls.Welvavel.OLVColumn _insuranceUsersNameColumn;
    }
}

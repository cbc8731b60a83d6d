using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Controls.Welvavel;
using Rallato.POAssist;
using Rallato.POAssist.Documents;
using Rallato.SettingsEngine;
using Rallato.Common.Documents;
using Rallato.Common.Exception;
using Rallato.Shared.Nondb;

namespace Rallato.Document.CommonUtils.Controls
{
  partial class UnfiledDocumentTree
  {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose( bool disposing )
    {
      if ( disposing && ( components != null ) )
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
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( UnfiledDocumentTree ) );
      this.imageList1 = new System.Windows.Forms.ImageList( this.components );
      this._welvavelControl = new Rallato.Controls.Welvavel.WelvavelControl();
      this._dateColumn = new Rallato.Controls.Welvavel.OLVColumn();
      this._timeColumn = new Rallato.Controls.Welvavel.OLVColumn();
      ( (System.ComponentModel.ISupportInitialize)( this._welvavelControl ) ).BeginInit();
      this.SuspendLayout();
      // 
      // imageList1
      // 
      this.imageList1.ImageStream = ( (System.Windows.Forms.ImageListStreamer)( resources.GetObject( "imageList1.ImageStream" ) ) );
      this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
      this.imageList1.Images.SetKeyName( 0, "rootDoc.png" );
      // 
      // _welvavelControl
      // 
      this._welvavelControl.AllColumns.Add( this._dateColumn );
      this._welvavelControl.AllColumns.Add( this._timeColumn );
      this._welvavelControl.AlternateRowBackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 228 ) ) ) ), ( (int)( ( (byte)( 241 ) ) ) ), ( (int)( ( (byte)( 243 ) ) ) ) );
      this._welvavelControl.AutoSize = true;
      this._welvavelControl.CellEditEnterChangesRows = true;
      this._welvavelControl.CheckBoxes = false;
      this._welvavelControl.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
            this._dateColumn,
            this._timeColumn} );
      this._welvavelControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this._welvavelControl.FullRowSelect = true;
      this._welvavelControl.GrandTotalTextDefault = null;
      this._welvavelControl.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
      this._welvavelControl.HighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
      this._welvavelControl.HighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
      this._welvavelControl.IsSimpleDragSource = true;
      this._welvavelControl.Location = new System.Drawing.Point( 0, 0 );
      this._welvavelControl.Margin = new System.Windows.Forms.Padding( 4 );
      this._welvavelControl.MultiRowSelect = true;
      this._welvavelControl.Name = "_welvavelControl";
      this._welvavelControl.ShowGroups = true;
      this._welvavelControl.ShowPreviewPanel = true;
      this._welvavelControl.Size = new System.Drawing.Size( 434, 324 );
      this._welvavelControl.SubTotalTextDefault = null;
      this._welvavelControl.TabIndex = 0;
      this._welvavelControl.TileSize = new System.Drawing.Size( 0, 0 );
      this._welvavelControl.UnfocusedHighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
      this._welvavelControl.UnfocusedHighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
      this._welvavelControl.UseAlternatingBackColors = true;
      this._welvavelControl.View = System.Windows.Forms.View.Details;
      // 
      // _dateColumn
      // 
      this._dateColumn.AspectName = "ReferenceDateTimeDate";
      this._dateColumn.AspectToStringFormat = "{0:d}";
      this._dateColumn.IsEditable = false;
      this._dateColumn.MinimumWidth = 3;
      this._dateColumn.Text = "Date";
      // 
      // _timeColumn
      // 
      this._timeColumn.AspectName = "ReferenceDate";
      this._timeColumn.AspectToStringFormat = "{0:t}";
      this._timeColumn.FillsFreeSpace = true;
      this._timeColumn.IsEditable = false;
      this._timeColumn.MinimumWidth = 3;
      this._timeColumn.Text = "Time";
      this._timeColumn.Width = 158;
      // 
      // UnfiledDocumentTree
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add( this._welvavelControl );
      this.Name = "UnfiledDocumentTree";
      this.Size = new System.Drawing.Size( 434, 324 );
      ( (System.ComponentModel.ISupportInitialize)( this._welvavelControl ) ).EndInit();
      this.ResumeLayout( false );
      this.PerformLayout();

    }

    #endregion

    private ImageList imageList1;
    private WelvavelControl _welvavelControl;
    private OLVColumn _dateColumn;
    private OLVColumn _timeColumn;
  }
}

using System;
using System.Windows.Forms;
using Rallato.Document.CommonUtils.Settings;

namespace Rallato.Document.CommonUtils.Controls
{
  partial class PreviewZoomCombo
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

      //So now we have to check if the user changed the selected index to something other than the  
      //defaults...because we're about to lose this object if we're not saving its value.
      if ( DCSettingsManager.Zoom.ZoomPreviewDefault.PreviewType == EZoomPreviewType.None && !m_includeNone )
      {
        DCSettingsManager.Zoom.UseIfNone = this.SelectedPreviewZoom;
      }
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
      this.comboBox1 = new System.Windows.Forms.ComboBox();
      this.SuspendLayout();
      // 
      // comboBox1
      // 
      this.comboBox1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.comboBox1.DropDownHeight = 200;
      this.comboBox1.FormattingEnabled = true;
      this.comboBox1.IntegralHeight = false;
      this.comboBox1.Location = new System.Drawing.Point(0, 0);
      this.comboBox1.Name = "comboBox1";
      this.comboBox1.Size = new System.Drawing.Size(124, 21);
      this.comboBox1.Sorted = true;
      this.comboBox1.TabIndex = 0;
      this.comboBox1.Validated += new System.EventHandler(this.comboBox1_Validated);
      this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
      this.comboBox1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.comboBox1_KeyUp);
      // 
      // PreviewZoomCombo
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.comboBox1);
      this.Name = "PreviewZoomCombo";
      this.Size = new System.Drawing.Size(124, 21);
      this.ResumeLayout(false);

    }

    #endregion

    private ComboBox comboBox1;
  }
}

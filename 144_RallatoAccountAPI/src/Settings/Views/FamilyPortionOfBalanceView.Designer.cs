namespace Rallato.AccountAPI.Settings.Views
{
	partial class FamilyPortionOfBalanceView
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
            this._mainGroupBox = new System.Windows.Forms.GroupBox();
            this._displayCredAmountRadioButton = new System.Windows.Forms.RadioButton();
            this._displayZeroRadioButton = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this._mainGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // _mainGroupBox
            // 
            this._mainGroupBox.AutoSize = true;
            this._mainGroupBox.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._mainGroupBox.Controls.Add(this._displayCredAmountRadioButton);
            this._mainGroupBox.Controls.Add(this._displayZeroRadioButton);
            this._mainGroupBox.Controls.Add(this.label1);
            this._mainGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._mainGroupBox.Location = new System.Drawing.Point(0, 0);
            this._mainGroupBox.Margin = new System.Windows.Forms.Padding(0);
            this._mainGroupBox.Name = "_mainGroupBox";
            this._mainGroupBox.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this._mainGroupBox.Size = new System.Drawing.Size(266, 86);
            this._mainGroupBox.TabIndex = 0;
            this._mainGroupBox.TabStop = false;
            this._mainGroupBox.Text = "Family Portion of Balance";
            // 
            // _displayCredAmountRadioButton
            // 
            this._displayCredAmountRadioButton.AutoSize = true;
            this._displayCredAmountRadioButton.Location = new System.Drawing.Point(24, 56);
            this._displayCredAmountRadioButton.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this._displayCredAmountRadioButton.Name = "_displayCredAmountRadioButton";
            this._displayCredAmountRadioButton.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this._displayCredAmountRadioButton.Size = new System.Drawing.Size(132, 17);
            this._displayCredAmountRadioButton.TabIndex = 2;
            this._displayCredAmountRadioButton.TabStop = true;
            this._displayCredAmountRadioButton.Text = "Display c&redit amount";
            this._displayCredAmountRadioButton.UseVisualStyleBackColor = true;
            // 
            // _displayZeroRadioButton
            // 
            this._displayZeroRadioButton.AutoSize = true;
            this._displayZeroRadioButton.Location = new System.Drawing.Point(24, 34);
            this._displayZeroRadioButton.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this._displayZeroRadioButton.Name = "_displayZeroRadioButton";
            this._displayZeroRadioButton.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this._displayZeroRadioButton.Size = new System.Drawing.Size(89, 17);
            this._displayZeroRadioButton.TabIndex = 1;
            this._displayZeroRadioButton.TabStop = true;
            this._displayZeroRadioButton.Text = "&Display 0.00";
            this._displayZeroRadioButton.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(254, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "If estimated \'Family Portion of Balance\' is less than 0:";
            // 
            // FamilyPortionOfBalanceView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this._mainGroupBox);
            this.Name = "FamilyPortionOfBalanceView";
            this.Size = new System.Drawing.Size(266, 86);
            this._mainGroupBox.ResumeLayout(false);
            this._mainGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		private System.Windows.Forms.GroupBox _mainGroupBox;
		private System.Windows.Forms.RadioButton _displayCredAmountRadioButton;
		private System.Windows.Forms.RadioButton _displayZeroRadioButton;
		private System.Windows.Forms.Label label1;
	}
}

using Rallato.Shared.Controls;

namespace Rallato.Controls.Core.Range
{
    partial class SimpleRangeBaseControl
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SimpleRangeBaseControl));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this._groupBox = new System.Windows.Forms.GroupBox();
            this._fromCueTextBox = new CueTextBox();
            this._toCueTextBox = new CueTextBox();
            this._toCheveronButton = new Rallato.Controls.Core.Buttons.CheveronButton();
            this._fromCheveronButton = new Rallato.Controls.Core.Buttons.CheveronButton();
            this._groupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(6, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 18);
            this.label1.TabIndex = 0;
            this.label1.Text = "&From";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(6, 51);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(35, 18);
            this.label2.TabIndex = 3;
            this.label2.Text = "&To:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _groupBox
            // 
            this._groupBox.Controls.Add(this._fromCueTextBox);
            this._groupBox.Controls.Add(this._toCueTextBox);
            this._groupBox.Controls.Add(this._toCheveronButton);
            this._groupBox.Controls.Add(this.label1);
            this._groupBox.Controls.Add(this.label2);
            this._groupBox.Controls.Add(this._fromCheveronButton);
            this._groupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._groupBox.Location = new System.Drawing.Point(0, 0);
            this._groupBox.Name = "_groupBox";
            this._groupBox.Size = new System.Drawing.Size(236, 76);
            this._groupBox.TabIndex = 0;
            this._groupBox.TabStop = false;
            this._groupBox.Text = "&Select Range";
            // 
            // _fromCueTextBox
            // 
            this._fromCueTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._fromCueTextBox.CueText = "<All>  ";
            this._fromCueTextBox.Location = new System.Drawing.Point(44, 19);
            this._fromCueTextBox.MaxLength = 30;
            this._fromCueTextBox.Name = "_fromCueTextBox";
            this._fromCueTextBox.Size = new System.Drawing.Size(150, 20);
            this._fromCueTextBox.TabIndex = 1;
            this._fromCueTextBox.Enter += new System.EventHandler(this.CueTextBox_Enter);
            this._fromCueTextBox.Leave += new System.EventHandler(this.FromCueTextBox_Leave);
            // 
            // _toCueTextBox
            // 
            this._toCueTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._toCueTextBox.CueText = "<All>  ";
            this._toCueTextBox.Location = new System.Drawing.Point(44, 48);
            this._toCueTextBox.MaxLength = 30;
            this._toCueTextBox.Name = "_toCueTextBox";
            this._toCueTextBox.Size = new System.Drawing.Size(150, 20);
            this._toCueTextBox.TabIndex = 4;
            this._toCueTextBox.Enter += new System.EventHandler(this.CueTextBox_Enter);
            this._toCueTextBox.Leave += new System.EventHandler(this.ToCueTextBox_Leave);
            // 
            // _toCheveronButton
            // 
            this._toCheveronButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._toCheveronButton.Image = ((System.Drawing.Image)(resources.GetObject("_toCheveronButton.Image")));
            this._toCheveronButton.Location = new System.Drawing.Point(198, 45);
            this._toCheveronButton.Margin = new System.Windows.Forms.Padding(0);
            this._toCheveronButton.Name = "_toCheveronButton";
            this._toCheveronButton.Size = new System.Drawing.Size(26, 24);
            this._toCheveronButton.TabIndex = 5;
            this._toCheveronButton.UseVisualStyleBackColor = true;
            this._toCheveronButton.Click += new System.EventHandler(this.CheveronButton_Click);
            // 
            // _fromCheveronButton
            // 
            this._fromCheveronButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._fromCheveronButton.Image = ((System.Drawing.Image)(resources.GetObject("_fromCheveronButton.Image")));
            this._fromCheveronButton.Location = new System.Drawing.Point(198, 15);
            this._fromCheveronButton.Margin = new System.Windows.Forms.Padding(0);
            this._fromCheveronButton.Name = "_fromCheveronButton";
            this._fromCheveronButton.Size = new System.Drawing.Size(26, 24);
            this._fromCheveronButton.TabIndex = 2;
            this._fromCheveronButton.UseVisualStyleBackColor = true;
            this._fromCheveronButton.Click += new System.EventHandler(this.CheveronButton_Click);
            // 
            // SimpleRangeBaseControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._groupBox);
            this.Name = "SimpleRangeBaseControl";
            this.Size = new System.Drawing.Size(236, 76);
            this._groupBox.ResumeLayout(false);
            this._groupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private CueTextBox _fromCueTextBox;
        protected Rallato.Controls.Core.Buttons.CheveronButton _fromCheveronButton;
        private System.Windows.Forms.Label label2;
        protected Rallato.Controls.Core.Buttons.CheveronButton _toCheveronButton;
        private CueTextBox _toCueTextBox;
        private System.Windows.Forms.GroupBox _groupBox;
    }
}

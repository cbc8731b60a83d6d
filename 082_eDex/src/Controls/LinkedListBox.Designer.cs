namespace eDex.Controls
{
    partial class LinkedListBox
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
            this.RoloListBox = new System.Windows.Forms.ListBox();
            this.descriptLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // RoloListBox
            // 
            this.RoloListBox.FormattingEnabled = true;
            this.RoloListBox.Location = new System.Drawing.Point(0, 19);
            this.RoloListBox.Name = "RoloListBox";
            this.RoloListBox.Size = new System.Drawing.Size(464, 82);
            this.RoloListBox.TabIndex = 59;
            this.RoloListBox.DoubleClick += new System.EventHandler(this.RoloListBox_DoubleClick);
            // 
            // descriptLabel
            // 
            this.descriptLabel.AutoSize = true;
            this.descriptLabel.Location = new System.Drawing.Point(-3, 3);
            this.descriptLabel.Name = "descriptLabel";
            this.descriptLabel.Size = new System.Drawing.Size(49, 13);
            this.descriptLabel.TabIndex = 60;
            this.descriptLabel.Text = "Descript:";
            // 
            // LinkedListBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.descriptLabel);
            this.Controls.Add(this.RoloListBox);
            this.Name = "LinkedListBox";
            this.Size = new System.Drawing.Size(471, 104);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ListBox RoloListBox;
        private System.Windows.Forms.Label descriptLabel;


    }
}

namespace Rallato.ApptBook.API.HoverWindow
{
    partial class HoverWindow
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._apptListViewPreview = new Rallato.ApptBook.API.Controls.ApptListViewPreview();
            this._timer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // _apptListViewPreview
            // 
            this._apptListViewPreview.AutoScroll = true;
            this._apptListViewPreview.Location = new System.Drawing.Point(4, 3);
            this._apptListViewPreview.Name = "_apptListViewPreview";
            this._apptListViewPreview.Size = new System.Drawing.Size(581, 310);
            this._apptListViewPreview.TabIndex = 0;
            // 
            // _timer
            // 
            this._timer.Interval = 250;
            this._timer.Tick += new System.EventHandler(this.Tick);
            // 
            // HoverWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(588, 317);
            this.Controls.Add(this._apptListViewPreview);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "HoverWindow";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "HoverWindow";
            this.Load += new System.EventHandler(this.HoverWindow_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private Rallato.ApptBook.API.Controls.ApptListViewPreview _apptListViewPreview;
        private System.Windows.Forms.Timer _timer;
    }
}

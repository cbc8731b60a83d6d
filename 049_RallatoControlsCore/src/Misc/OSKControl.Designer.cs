namespace Rallato.Controls.Core.Misc
{
    partial class OSKControl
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // OSKControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.DoubleBuffered = true;
            this.Name = "OSKControl";
            this.Size = new System.Drawing.Size( 298, 150 );
            this.SizeChanged += new System.EventHandler( this.OSKControl_SizeChanged );
            this.MouseUp += new System.Windows.Forms.MouseEventHandler( this.OSKControl_MouseUp );
            this.ResumeLayout( false );
        }

        #endregion
    }
}

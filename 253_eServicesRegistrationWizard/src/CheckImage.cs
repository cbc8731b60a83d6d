/*
 * Shows a small fixed-size help window with one embedded check image and a Close button; the
 * constructor builds every control through InitializeComponent, and the button's click handler
 * closes the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace eServicesRegistrationWizard 
{
	public class CheckImage : System.Windows.Forms.Form
	{
        #region Declarations
        private PictureBox pictureBox1;
        private Button btnCloseCheckImage;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        #endregion Declarations

        #region Overridden Methods
        protected override void Dispose( bool disposing )
		{
			// Owned components are released only on an explicit Dispose call, not on the finalizer
			// path.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion Overridden Methods
		#region Constructors
        // Constructors
        public CheckImage()
        {
            InitializeComponent();
        }

        #endregion Constructors

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CheckImage));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btnCloseCheckImage = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::eServicesRegistrationWizard.Properties.Resources.CheckRoutingNumber;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(389, 142);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // btnCloseCheckImage
            // 
            this.btnCloseCheckImage.Location = new System.Drawing.Point(156, 147);
            this.btnCloseCheckImage.Name = "btnCloseCheckImage";
            this.btnCloseCheckImage.Size = new System.Drawing.Size(75, 23);
            this.btnCloseCheckImage.TabIndex = 1;
            this.btnCloseCheckImage.Text = "Close";
            this.btnCloseCheckImage.UseVisualStyleBackColor = true;
            this.btnCloseCheckImage.Click += new System.EventHandler(this.btnCloseCheckImage_Click);
            // 
            // CheckImage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(387, 176);
            this.Controls.Add(this.btnCloseCheckImage);
            this.Controls.Add(this.pictureBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CheckImage";
            this.Text = "eServices - Checking Account Help";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        private void btnCloseCheckImage_Click(object sender, EventArgs e)
        {
            // When shown with ShowDialog, Close hides the form rather than disposing it.
            this.Close();
        }


	}
}

using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Rallato.Controls.Presenter
{
	/// <summary>
	/// Shows only a background image from the form's resources. It has no controls or event
	/// handlers.
	/// </summary>
	public class InformedConsentForm : System.Windows.Forms.Form
	{

		private System.ComponentModel.Container components = null;

		public InformedConsentForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(InformedConsentForm));

			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.BackgroundImage = (System.Drawing.Image)resources.GetObject("$this.BackgroundImage");
			this.ClientSize = new System.Drawing.Size(544, 544);
			this.Name = "InformedConsentForm";
			this.Text = "Form1";
		}
		#endregion
	}
}

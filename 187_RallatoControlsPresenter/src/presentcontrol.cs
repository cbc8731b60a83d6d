using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.Misc ;
using Rallato.POAssist;
using Rallato.XMLEngine;
using Persist.Common;
namespace Rallato.Controls.Presenter
{
	/// <summary>
	/// Summary description for playingcontrol.
	/// </summary>
	public class presentcontrol : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.Container components = null;
		private bool _isLaunchShowMode;
		private PresenterMainForm _main;

		public PresenterMainForm MainForm
		{
			get
			{
				return _main;
			}
			set
			{
				_main = value;
				// casePresentationControl1 is created in InitializeComponent, so this setter works
				// only on a constructed control.
				casePresentationControl1.MainForm = value;
			}
		}

		#region Properties
		/// <summary>
		/// Gets/sets the instance of <see cref="CasePresentationControl">CasePresentationControl</see> used by this UserControl.
		/// </summary>
		public CasePresentationControl CasePresentationControl
		{
			get { return casePresentationControl1; }
			// Swapping the instance does not move it in Controls; the docked control stays the one
			// built in InitializeComponent.
			set { casePresentationControl1 = value; }
		}
		#endregion

		#region Constructor and Disposer
		public presentcontrol(bool isLaunchShowMode = false )
		{
			// Stored before InitializeComponent, which passes it to the CasePresentationControl
			// constructor.
			_isLaunchShowMode = isLaunchShowMode;
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		private CasePresentationControl casePresentationControl1;
		
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.casePresentationControl1 = new CasePresentationControl(_isLaunchShowMode);
			this.SuspendLayout();
			// 
			// casePresentationControl1
			// 
			this.casePresentationControl1.CurrentCase = null;
			this.casePresentationControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.casePresentationControl1.Location = new System.Drawing.Point(0, 0);
			this.casePresentationControl1.Name = "casePresentationControl1";
			this.casePresentationControl1.PlayerItems = null;
			this.casePresentationControl1.Size = new System.Drawing.Size(344, 696);
			this.casePresentationControl1.TabIndex = 5;
			// 
			// presentcontrol
			// 
			this.Controls.Add(this.casePresentationControl1);
			this.Name = "presentcontrol";
			this.Size = new System.Drawing.Size(344, 696);
			this.ResumeLayout(false);
		}
		#endregion


	}
}

/*
 * Shows a fading progress dialog with an Abort button, run on a worker thread through
 * Application.Run. Cross-thread callers mostly just set fields: the status text, the cycle count
 * and the fade direction. A 50 ms timer on the dialog's own thread copies the status into the
 * label, fades the opacity in or out, and resizes and invalidates the progress rectangle that
 * pnlStatus_Paint fills with a gradient. CloseDialog reverses the fade so that the timer closes
 * the form at zero opacity, while the Abort button closes the form at once and sets the flag that
 * UserAborted returns.
 */
using System;
using System.Drawing;
using System.Threading;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;


namespace Rallato.RptArchitect
{
	internal class AbortDlg : System.Windows.Forms.Form
	{
		private const int TIMER_INTERVAL = 50;

		private System.Windows.Forms.Label lblStatus;
		private System.Windows.Forms.Panel pnlStatus;
		private double _dblOpacityIncrement = 0.05;
		private double _dblOpacityDecrement = 0.08;
		private string _sStatus;
		private Rectangle _rProgress;
		private bool _bFirstLaunch;
		private bool _dialogReset;
		private DateTime _dtStart;
		private bool _bDTSet;
		private int _iActualTicks; 
		private int _numberOfCycles;
		private int _currentCycle;
		private bool _UserAborted;
		private System.Windows.Forms.Button btnAbort;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.Label lblPercentRemaining;
		private System.ComponentModel.IContainer components;

		public AbortDlg(int NumberOfCycles, string title)
		{
			InitializeComponent();
			this.lblTitle.Text = title;
			_numberOfCycles = NumberOfCycles;
			// Clamping to at least 1 keeps the fraction computed in timer1_Tick finite.
			if(_numberOfCycles < 1) _numberOfCycles = 1;
			_currentCycle = 0;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.lblStatus = new System.Windows.Forms.Label();
			this.pnlStatus = new System.Windows.Forms.Panel();
			this.lblPercentRemaining = new System.Windows.Forms.Label();
			this.btnAbort = new System.Windows.Forms.Button();
			this.lblTitle = new System.Windows.Forms.Label();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// lblStatus
			// 
			this.lblStatus.Location = new System.Drawing.Point(8, 56);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(272, 16);
			this.lblStatus.TabIndex = 0;
			this.lblStatus.Text = "Status";
			this.lblStatus.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// pnlStatus
			// 
			this.pnlStatus.BackColor = System.Drawing.Color.Transparent;
			this.pnlStatus.Location = new System.Drawing.Point(8, 80);
			this.pnlStatus.Name = "pnlStatus";
			this.pnlStatus.Size = new System.Drawing.Size(272, 24);
			this.pnlStatus.TabIndex = 1;
			this.pnlStatus.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlStatus_Paint);
			// 
			// lblPercentRemaining
			// 
			this.lblPercentRemaining.Location = new System.Drawing.Point(8, 112);
			this.lblPercentRemaining.Name = "lblPercentRemaining";
			this.lblPercentRemaining.Size = new System.Drawing.Size(272, 16);
			this.lblPercentRemaining.TabIndex = 2;
			this.lblPercentRemaining.Text = "Percent Remaining";
			this.lblPercentRemaining.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// btnAbort
			// 
			this.btnAbort.Location = new System.Drawing.Point(104, 144);
			this.btnAbort.Name = "btnAbort";
			this.btnAbort.Size = new System.Drawing.Size(75, 23);
			this.btnAbort.TabIndex = 3;
			this.btnAbort.Text = "Abort";
			this.btnAbort.Click += new System.EventHandler(this.btnAbort_Click);
			// 
			// lblTitle
			// 
			this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblTitle.Location = new System.Drawing.Point(8, 16);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(272, 23);
			this.lblTitle.TabIndex = 4;
			this.lblTitle.Text = "Title";
			this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// timer1
			// 
			this.timer1.Interval = AbortDlg.TIMER_INTERVAL;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// AbortDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 184);
			this.ControlBox = false;
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.btnAbort);
			this.Controls.Add(this.lblPercentRemaining);
			this.Controls.Add(this.pnlStatus);
			this.Controls.Add(this.lblStatus);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AbortDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Processing Report";
			this.Load += new System.EventHandler(this.AbortDlg_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private delegate void UpdateTextDelegate(string pText);
		private delegate void UpdateCyclesDelegate(int pCycles);

		/// <summary>
		/// Resets the dialog back to it inital state with the passed in parameters
		/// used for a quick reset on subsequent reports
		/// </summary>
		public void ResetAbortDlg(int NumberOfCycles, string title)
		{
			// From another thread, the title and cycle count are posted with BeginInvoke and the
			// resets below run without waiting for them. On the dialog thread itself, the title
			// and count are left unchanged.
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new UpdateTextDelegate(UpdateText),new object[] {title});
				this.BeginInvoke(new UpdateCyclesDelegate(UpdateNumberOfCycles),new object[] {NumberOfCycles});
			}
			_currentCycle = 0;
			// The 1x1 rectangle restarts the bar, and _dialogReset lets a later paint fill the
			// panel with its back colour.
			_dialogReset = true;
			this._rProgress.Width = 1;
			this._rProgress.Height = 1;
			pnlStatus.Invalidate(pnlStatus.ClientRectangle);
		}

		private void UpdateText(string pText)
		{
			lblTitle.Text = pText;
		}

		private void UpdateNumberOfCycles(int cycles)
		{
			_numberOfCycles = cycles;
			if(_numberOfCycles < 1) _numberOfCycles = 1;
		}

		/// <summary>
		/// This runs on the worker thread. The form starts invisible so the timer can fade it in,
		/// and Application.Run blocks here until the form closes.
		/// </summary>
		public void RunAbourtDlg()
		{
			this.Opacity = 0;
			this.timer1.Interval = TIMER_INTERVAL;
			this.timer1.Start();
			_currentCycle = 0;
			_UserAborted = false;

			Application.Run(this);
		}

		/// <summary>
		/// The gradient is drawn only once the timer has ticked at least twice, and only for a
		/// non-empty clip. The 1-pixel minimums keep LinearGradientBrush from getting an empty
		/// rectangle. The back-colour fill runs only when that branch did not return and
		/// _dialogReset is set.
		/// </summary>
		private void pnlStatus_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if(!_bFirstLaunch)
			{
				if(e.ClipRectangle.Width > 0 && _iActualTicks > 1)
				{
					if(_rProgress.Width < 1) _rProgress.Width = 1;
					if(_rProgress.Height < 1) _rProgress.Height = 1;

					LinearGradientBrush brush = new LinearGradientBrush(_rProgress, Color.FromArgb(100,100,100),
						Color.FromArgb(150,150,255), LinearGradientMode.Horizontal);

					e.Graphics.FillRectangle(brush, _rProgress);
					return;
				}
			}

			if(this._dialogReset)	// fill the background
			{
				SolidBrush s_brushBackColor = new SolidBrush(this.pnlStatus.BackColor);
				e.Graphics.FillRectangle(s_brushBackColor,this.pnlStatus.ClientRectangle);
				_dialogReset = false;
			}
		}
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			this.lblStatus.Text = _sStatus; 

			// A positive increment means fading in, and _iActualTicks counts only those ticks.
			// After CloseDialog the increment is -0.08, so each tick lowers the opacity until it
			// is no longer above zero, and then the form closes.
			if(_dblOpacityIncrement > 0)
			{
				_iActualTicks++;
				if(this.Opacity < 1)
				{   
					this.Opacity = this.Opacity + _dblOpacityIncrement;
				}
			}
			else
			{
				if(this.Opacity > 0)
				{			 
					this.Opacity = this.Opacity + _dblOpacityIncrement;
				}
				else
				{			 
					this.Close();
				}
			}

			if(!_bFirstLaunch)
			{
				// Example: 3 of 8 cycles on the 272-pixel panel gives 0.375, which makes a
				// 102-pixel bar and "37 Percent Complete". The clamp keeps extra UpdateStatus
				// calls from stretching the bar past the panel.
				double  dblPercent = (double)_currentCycle/(double)_numberOfCycles; 
				if(dblPercent > 1) dblPercent = 1;

				int iNewWidth = (int)Math.Floor(this.pnlStatus.ClientRectangle.Width * dblPercent);
				int iNewHeight = (int)this.pnlStatus.ClientRectangle.Height;
				int iX  = this.pnlStatus.ClientRectangle.X;
				int iY  = this.pnlStatus.ClientRectangle.Y;

				// At zero cycles the width is 0, so nothing is invalidated and the label keeps its
				// earlier text.
				if(iNewWidth > 0 && iNewHeight> 0)
				{
					_rProgress = new Rectangle(iX,iY,iNewWidth,iNewHeight);
					this.pnlStatus.Invalidate(this._rProgress);
					lblPercentRemaining.Text = string.Format("{0} Percent Complete",((int)(dblPercent *100)).ToString());
				}		
			}
		}

		/// <summary>
		/// Milliseconds since the first UpdateStatus call set _dtStart.
		/// </summary>
		private double ElapsedMilliSeconds()
		{ 
			TimeSpan ts =  DateTime.Now - _dtStart;
			return ts.TotalMilliseconds;
		}

		/// <summary>
		/// Close ends Application.Run on the dialog thread, and UserAborted reports true once this
		/// handler has finished.
		/// </summary>
		private void btnAbort_Click(object sender, System.EventArgs e)
		{
			this.Close();
			_UserAborted = true;
		}

		public bool UserAborted()
		{
			return _UserAborted;
		}

		/// <summary>
		/// Each call counts one cycle toward the bar. The label changes on the next timer tick, not
		/// here, and the first call records the start time.
		/// </summary>
		public void UpdateStatus(string status)
		{ 
			_sStatus = status;
			if(!_bDTSet) 
			{
				_bDTSet = true;
				_dtStart = System.DateTime.Now;
			}
			_currentCycle++;
		}

		/// <summary>
		/// This only reverses the fade direction; the timer does the closing on the dialog thread,
		/// about 13 ticks later from full opacity.
		/// </summary>
		public void CloseDialog()
		{
			_dblOpacityIncrement = -_dblOpacityDecrement;
		}

		private void AbortDlg_Load(object sender, System.EventArgs e)
		{
			this.BringToFront();
		}
	}
}

/*
 * Shows a progress window, a fixed dialog without a control box, that fades in, draws a gradient
 * bar sized to the share of completed cycles, and fades out before closing. RunAbourtDlg runs the
 * form's message loop on the thread that calls it. From then on the 50 ms timer drives the
 * display: it copies the latest status text into the label, steps Opacity and invalidates the
 * filled part of the panel, which pnlStatus_Paint then draws. UpdateStatus and CloseDialog only
 * change fields that the next tick reads, while ResetAbortDlg moves itself onto the dialog's
 * thread.
 */
using System;
using System.Threading;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;

namespace Rallato.crPrint
{
	/// <summary>
  /// AbortDlg: A visible dialog box that does not disable the main parent form.
  /// The dialog shows the progress of the calculation. 
	/// </summary>
	class AbortDlg : System.Windows.Forms.Form
	{
		private const int TIMER_INTERVAL = 50;

		/// <summary>
		/// Opacity change per tick while fading in. At 50 ms a tick, going from 0 to 1 takes about
		/// 20 ticks, roughly one second. CloseDialog replaces it with the negated decrement, and
		/// timer1_Tick uses its sign to choose between fading in and fading out.
		/// </summary>
		private double		 m_dblOpacityIncrement = 0.05;
		/// <summary>
		/// Fade-out step. Opacity goes from 1.0 to 0 in about 13 ticks, and then the tick closes
		/// the form.
		/// </summary>
		private double		 m_dblOpacityDecrement = 0.08;
		private String		 m_sStatus;
		private Rectangle	 m_rProgress;
		private bool		   m_bFirstLaunch;		  // do any special first time actions
		private bool         m_dialogReset;       // True if the dialog progress bar is being reset
		private DateTime	 m_dtStart;
		private bool		   m_bDTSet;
		private System.Windows.Forms.Label lblStatus;
		private System.Windows.Forms.Panel pnlStatus;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.Label lblPercentRemaining;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Counted only while fading in; pnlStatus_Paint draws the bar only once this passes 1.
		/// </summary>
		private int				 m_iActualTicks; // number of ticks (clock cycles) since start of calculation
		private int            m_numberOfCycles;
		private int            m_currentCycle;
		private bool           m_UserAborted;

		/////////////////////////////////////////////////////
		// member functions
		/////////////////////////////////////////////////////
		public AbortDlg(int NumberOfCycles, string title) 
		{
			InitializeComponent();

			lblTitle.Text = title;
			m_numberOfCycles = NumberOfCycles;
			// A count below 1 becomes 1, so the fraction in timer1_Tick never divides by zero.
			if (m_numberOfCycles < 1)
        m_numberOfCycles = 1;
      m_currentCycle = 0;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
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
      this.components = new System.ComponentModel.Container();
      this.lblStatus = new System.Windows.Forms.Label();
      this.pnlStatus = new System.Windows.Forms.Panel();
      this.lblPercentRemaining = new System.Windows.Forms.Label();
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
      // lblTitle
      // 
      this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
      this.lblTitle.Location = new System.Drawing.Point(8, 16);
      this.lblTitle.Name = "lblTitle";
      this.lblTitle.Size = new System.Drawing.Size(272, 23);
      this.lblTitle.TabIndex = 4;
      this.lblTitle.Text = "Title";
      this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // timer1
      // 
      this.timer1.Interval = 50;
      this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
      // 
      // AbortDlg
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(292, 136);
      this.ControlBox = false;
      this.Controls.Add(this.lblTitle);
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

    public void ResetAbortDlg(int NumberOfCycles, string title)
    {
      // When called from another thread, the call is run again synchronously on the thread that
      // owns the form, so the labels and the panel are touched only there.
      if (InvokeRequired)
      {
        Invoke(new MethodInvoker(delegate { ResetAbortDlg(NumberOfCycles, title); }));
        return;
      }
      try
      {
        // Just set the flag if requested so OnPaint will clear the progress bar.
        lblTitle.Text = title;
        m_numberOfCycles = NumberOfCycles;
			  if (m_numberOfCycles < 1)
          m_numberOfCycles = 1;
        m_currentCycle = 0;
        // The flag and the 1x1 progress rectangle make the next paint clear the bar instead of
        // redrawing its old width. The whole client area is invalidated, kept at least 1x1, so the
        // clear covers the full panel.
        m_dialogReset = true;
        m_rProgress.Width = 1;
        m_rProgress.Height = 1;
        Rectangle r = pnlStatus.ClientRectangle;
        if (r.Width < 1) r.Width = 1;
        if (r.Height < 1) r.Height = 1;
        pnlStatus.Invalidate(r);
      }
      catch (Exception ex) 
      {
        MessageBox.Show(ex.Message,
                        "Reset Abort Dialog",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Hand);
      }
    }

		public void RunAbourtDlg()
		{
			// The form starts invisible, and each timer tick raises Opacity a step.
			Opacity = 0.0;
			timer1.Interval = TIMER_INTERVAL;
			timer1.Start();
		  // Counters are reset before the message loop starts. Application.Run then blocks this
		  // thread until the form closes, which is why the caller starts this on its own thread.
		  m_currentCycle = 0;
      m_UserAborted = false;
			// get a Windows message processing loop for the thread
			System.Windows.Forms.Application.Run(this); 
		}

		private void pnlStatus_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if (m_bFirstLaunch == false)
			{
				if (e.ClipRectangle.Width > 0)
				{
					if (m_iActualTicks > 1) // this is here to prevent weird bug where it first draws to the middle of the frame
					{
						{
							// draw this on every update cycle
							Rectangle newProgress = m_rProgress;
							// Kept at least 1x1, because LinearGradientBrush throws on a rectangle
							// with zero width or height.
							if (newProgress.Width < 1) 
								newProgress.Width = 1;
							if (newProgress.Height < 1)
								newProgress.Height = 1;
							LinearGradientBrush myBrush = new LinearGradientBrush(newProgress,Color.FromArgb(100, 100, 100), Color.FromArgb(150, 150, 255), 
								System.Drawing.Drawing2D.LinearGradientMode.Horizontal );
							e.Graphics.FillRectangle(myBrush, newProgress);
						}
						return;
					}
				}
			}
      // Reached only when the gradient branch above did not return. It fills the whole panel with
      // its back colour and clears the flag, so the clear happens once per reset.
      if (m_dialogReset)
      {
        Rectangle r = pnlStatus.ClientRectangle;
        if (r.Width < 1) r.Width = 1;
        if (r.Height < 1) r.Height = 1;
        SolidBrush myBrush = new SolidBrush(pnlStatus.BackColor);
        e.Graphics.FillRectangle(myBrush, r);
        m_dialogReset = false;
      }
		}

		private void timer1_Tick(object sender, System.EventArgs e)
		{
		  try
		  {
		    lblStatus.Text = m_sStatus;
			  // A positive step means fading in: the tick is counted and Opacity rises until it
			  // reaches 1. A negative step, set by CloseDialog, lowers Opacity each tick; once
			  // Opacity is 0 the form closes, which ends Application.Run.
			  if (m_dblOpacityIncrement > 0)
			  {
				  m_iActualTicks++;
				  if (Opacity < 1)
					  Opacity += m_dblOpacityIncrement;
			  }
			  else
			  {
				  if (Opacity > 0.0)
					  Opacity += m_dblOpacityIncrement;
				  else
				  {
						Close();
				  }		  
			  }

			  if (m_bFirstLaunch == false)
			  {
 			    // Example: 3 updates out of 10 cycles on a 272-pixel panel give 0.3, an 81-pixel
 			    // bar (the floor of 81.6) and "30 Percent Complete". More updates than cycles are
 			    // held at 100 percent.
 			    double elapse = (double) m_currentCycle / (double) m_numberOfCycles;
          if (elapse > 1.0)
            elapse = 1.0;
          int iTargetWidth = (int)System.Math.Floor(pnlStatus.ClientRectangle.Width * elapse);
          // iWidth holds the panel's height and becomes the bar's height.
          int iWidth = pnlStatus.ClientRectangle.Height;
				  int iLeft = pnlStatus.ClientRectangle.X;
				  int iTop = pnlStatus.ClientRectangle.Y;

				  // With no completed cycles the target width is 0, so nothing is invalidated and
				  // the label keeps its earlier text.
				  if (iTargetWidth > 0 && iWidth > 0)
				  {
					  m_rProgress = new Rectangle(iLeft, iTop, iTargetWidth, iWidth);
					  pnlStatus.Invalidate(m_rProgress);
					  lblPercentRemaining.Text = String.Format("{0} Percent Complete", (int)(elapse * 100));
				  }
			  }
		  }
		  catch (Exception ex) 
		  {
			  // A failure in a tick shows a message box while the timer keeps running, so the same
			  // failure can show again on later ticks.
			  MessageBox.Show(ex.Message,
				  "Abort Dialog Timer",
				  MessageBoxButtons.OK,
				  MessageBoxIcon.Hand);
		  }
		}

		private double ElapsedMilliSeconds()
		{
			return(DateTime.Now - m_dtStart).TotalMilliseconds;
		}

		private void btnAbort_Click(object sender, System.EventArgs e)
		{
			Close();
			m_UserAborted = true;
		}

		public bool UserAborted()
		{
			return m_UserAborted;
		}

		public void UpdateStatus(String status)
		{
			// Runs on the caller's thread and only stores values; the label and the bar pick them
			// up on the next timer tick. Each call counts as one completed cycle.
			m_sStatus = status;

			// The start time is recorded once, on the first update.
			if (m_bDTSet == false)
			{
				m_bDTSet = true;
				m_dtStart = DateTime.Now;
			}
      m_currentCycle++;
		}

		public void CloseDialog()
		{
			// Does not close the form itself; flipping the sign of the step starts the fade-out,
			// and timer1_Tick finishes it by calling Close.
			m_dblOpacityIncrement = -m_dblOpacityDecrement;
		}

		private void AbortDlg_Load(object sender, System.EventArgs e)
		{
			this.BringToFront();
		}
	}
}

/*
 * A Windows Forms control that shows one treatment case's description, icon, current status and
 * status history, and lets the user apply a new status with a comment and, optionally, a referral
 * target. SetCase stores the case, and CaseStatusRefresh copies it into the labels and the history
 * grid; that refresh also runs on visibility changes and through DataRefresh. The status list is
 * built from ECaseStatus, and the Update handler casts the selected index straight back to that
 * enum. The referral picker and the Update handler share m_ReferredToID, which is cleared after
 * every update that runs to the end.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Pelnero.Tracing;
using Rallato.Common.Security;
using Rallato.Common.TxPresenter;
using Rallato.Common.Referral;
using Rallato.Controls.RallatoUltraGrid;
using Rallato.Controls.TxPresenter;
using Rallato.POAssist;
using Rallato.PORep.TreatmentPlan;
using Rallato.PORep.Referral;
using Rallato.POAssist.Progress.TxCases;
using Rallato.POAssist.POACollection;
using Rallato.Shared.Legacy;
using Infragistics.Win.Misc;

namespace Rallato.Controls.Tx
{
	public class TxCaseStatus : System.Windows.Forms.UserControl, ITxExplorerBarSubControl
	{
		#region GUI declarations

		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.GroupBox groupBox1;
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		private Infragistics.Win.Misc.UltraLabel ultraLabel2;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel3;
        private Infragistics.Win.Misc.UltraLabel ultraLabel6;
        private System.ComponentModel.Container components;
		private ComboBox CSStatusCombo;
		private Rallato.Controls.RallatoUltraGrid.RallatoUltraGrid dugCaseStatusHistory;
		private Infragistics.Win.Misc.UltraLabel currentStatusLbl;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor caseStatusCommentEB;
		private Label label1;
		private Infragistics.Win.Misc.UltraLabel CaseLabel;
		/// <summary>
		/// Referral provider id chosen through SelectRefBtn_Click; zero means no referral, and it
		/// is read only in the Proposed branch of UpdateBtn_Click.
		/// </summary>
		private int m_ReferredToID;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor RefToEB;
		private Infragistics.Win.Misc.UltraButton SelectRefBtn;
		private Infragistics.Win.Misc.UltraButton UpdateBtn;
		private Infragistics.Win.Misc.UltraLabel ReferredLbl;
        #endregion

        #region member variables
        /// <summary>
        /// Case being shown and edited; while it is null, CaseStatusRefresh disables the whole
        /// control and its children.
        /// </summary>
        private TxCase m_case = null;
        #endregion

		#region construction and initialization

		public TxCaseStatus()
		{
			ZennoNo.StartTimer("TxCaseStatus Creation");
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Binds the status list only when the DesignMode property below reports false, so the
			// list is not built inside the designer process.
			if (!this.DesignMode)
			{
				CSStatusCombo.DataSource = this.AllStatusStrings; 
			}

			ZennoNo.StopTimer("Time spent in TxCaseStatus Creation");
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Hides the inherited DesignMode and decides by comparing the current process name with
		/// "devenv", not by the component's site.
		/// </summary>
		public bool DesignMode
		{
			get
			{
				if( System.Diagnostics.Process.GetCurrentProcess().ProcessName == "devenv")
					return true;

				return false;
			}
		}


		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ReferredLbl = new Infragistics.Win.Misc.UltraLabel();
            this.SelectRefBtn = new Infragistics.Win.Misc.UltraButton();
            this.RefToEB = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.CSStatusCombo = new System.Windows.Forms.ComboBox();
            this.UpdateBtn = new Infragistics.Win.Misc.UltraButton();
            this.caseStatusCommentEB = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.currentStatusLbl = new Infragistics.Win.Misc.UltraLabel();
            this.CaseLabel = new Infragistics.Win.Misc.UltraLabel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.dugCaseStatusHistory = new Rallato.Controls.RallatoUltraGrid.RallatoUltraGrid();
            this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.RefToEB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.caseStatusCommentEB)).BeginInit();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            //
            // panel1
            //
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 224);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(288, 152);
            this.panel1.TabIndex = 0;
            //
            // groupBox1
            //
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.BackColor = System.Drawing.SystemColors.Window;
            this.groupBox1.Controls.Add(this.ReferredLbl);
            this.groupBox1.Controls.Add(this.SelectRefBtn);
            this.groupBox1.Controls.Add(this.RefToEB);
            this.groupBox1.Controls.Add(this.CSStatusCombo);
            this.groupBox1.Controls.Add(this.UpdateBtn);
            this.groupBox1.Controls.Add(this.caseStatusCommentEB);
            this.groupBox1.Controls.Add(this.ultraLabel2);
            this.groupBox1.Controls.Add(this.ultraLabel1);
            this.groupBox1.Location = new System.Drawing.Point(8, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(274, 144);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Update Current Case Status";
            //
            // ReferredLbl
            //
            this.ReferredLbl.Location = new System.Drawing.Point(4, 98);
            this.ReferredLbl.Name = "ReferredLbl";
            this.ReferredLbl.Size = new System.Drawing.Size(52, 14);
            this.ReferredLbl.TabIndex = 14;
            this.ReferredLbl.Text = "Referred:";
            //
            // SelectRefBtn
            //
            this.SelectRefBtn.Location = new System.Drawing.Point(184, 94);
            this.SelectRefBtn.Name = "SelectRefBtn";
            this.SelectRefBtn.Size = new System.Drawing.Size(30, 20);
            this.SelectRefBtn.TabIndex = 13;
            this.SelectRefBtn.Text = ">...";
            this.SelectRefBtn.Click += new System.EventHandler(this.SelectRefBtn_Click);
            //
            // RefToEB
            //
            this.RefToEB.Location = new System.Drawing.Point(56, 94);
            this.RefToEB.Name = "RefToEB";
            this.RefToEB.ReadOnly = true;
            this.RefToEB.Size = new System.Drawing.Size(126, 21);
            this.RefToEB.TabIndex = 12;
            //
            // CSStatusCombo
            //
            this.CSStatusCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CSStatusCombo.Location = new System.Drawing.Point(104, 16);
            this.CSStatusCombo.Name = "CSStatusCombo";
            this.CSStatusCombo.Size = new System.Drawing.Size(154, 21);
            this.CSStatusCombo.TabIndex = 5;
            this.CSStatusCombo.SelectedIndexChanged += new System.EventHandler(this.CSStatusCombo_SelectedIndexChanged);
            //
            // UpdateBtn
            //
            this.UpdateBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.UpdateBtn.Location = new System.Drawing.Point(186, 118);
            this.UpdateBtn.Name = "UpdateBtn";
            this.UpdateBtn.TabIndex = 4;
            this.UpdateBtn.Text = "Update";
            this.UpdateBtn.Click += new System.EventHandler(this.UpdateBtn_Click);
            //
            // caseStatusCommentEB
            //
            this.caseStatusCommentEB.AcceptsReturn = true;
            this.caseStatusCommentEB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
            this.caseStatusCommentEB.Location = new System.Drawing.Point(8, 54);
            this.caseStatusCommentEB.MaxLength = 150;
            this.caseStatusCommentEB.Multiline = true;
            this.caseStatusCommentEB.Name = "caseStatusCommentEB";
            this.caseStatusCommentEB.Size = new System.Drawing.Size(248, 38);
            this.caseStatusCommentEB.TabIndex = 3;
            //
            // ultraLabel2
            //
            this.ultraLabel2.Location = new System.Drawing.Point(8, 40);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(100, 14);
            this.ultraLabel2.TabIndex = 2;
            this.ultraLabel2.Text = "Comment:";
            //
            // ultraLabel1
            //
            appearance14.TextHAlign = Infragistics.Win.HAlign.Left;
            appearance14.TextVAlign = Infragistics.Win.VAlign.Middle;
            this.ultraLabel1.Appearance = appearance14;
            this.ultraLabel1.Location = new System.Drawing.Point(8, 20);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ultraLabel1.Size = new System.Drawing.Size(96, 14);
            this.ultraLabel1.TabIndex = 1;
            this.ultraLabel1.Text = "New Case Status:";
            //
            // panel2
            //
            this.panel2.BackColor = System.Drawing.SystemColors.Control;
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.currentStatusLbl);
            this.panel2.Controls.Add(this.CaseLabel);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(288, 42);
            this.panel2.TabIndex = 1;
            //
            // label1
            //
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label1.Location = new System.Drawing.Point(8, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(38, 23);
            this.label1.TabIndex = 6;
            this.label1.Text = "Case:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // currentStatusLbl
            //
            this.currentStatusLbl.Location = new System.Drawing.Point(90, 22);
            this.currentStatusLbl.Name = "currentStatusLbl";
            this.currentStatusLbl.Size = new System.Drawing.Size(186, 16);
            this.currentStatusLbl.TabIndex = 3;
            //
            // CaseLabel
            //
            this.CaseLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
            appearance16.TextVAlign = Infragistics.Win.VAlign.Middle;
            this.CaseLabel.Appearance = appearance16;
            this.CaseLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.CaseLabel.ImageSize = new System.Drawing.Size(32, 32);
            this.CaseLabel.Location = new System.Drawing.Point(52, -2);
            this.CaseLabel.Name = "CaseLabel";
            this.CaseLabel.Size = new System.Drawing.Size(226, 36);
            this.CaseLabel.TabIndex = 5;
            this.CaseLabel.WrapText = false;
            //
            // panel3
            //
            this.panel3.BackColor = System.Drawing.SystemColors.Window;
            this.panel3.Controls.Add(this.dugCaseStatusHistory);
            this.panel3.Controls.Add(this.ultraLabel6);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 42);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(288, 182);
            this.panel3.TabIndex = 2;
            //
            // dugCaseStatusHistory
            //
            this.dugCaseStatusHistory.ActiveRow = null;
            this.dugCaseStatusHistory.AllowDelete = false;
            this.dugCaseStatusHistory.AllowNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.dugCaseStatusHistory.AllowUpdate = false;
            this.dugCaseStatusHistory.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
            this.dugCaseStatusHistory.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.dugCaseStatusHistory.ColumnMetaData = null;
            this.dugCaseStatusHistory.DataSource = null;
            this.dugCaseStatusHistory.Location = new System.Drawing.Point(8, 16);
            this.dugCaseStatusHistory.Name = "dugCaseStatusHistory";
            this.dugCaseStatusHistory.NonEditable = true;
            this.dugCaseStatusHistory.SelectedItem = null;
            this.dugCaseStatusHistory.SelectedItems = new object[0];
            this.dugCaseStatusHistory.SelectType = Infragistics.Win.UltraWinGrid.SelectType.Extended;
            this.dugCaseStatusHistory.ShowRowSelector = false;
            this.dugCaseStatusHistory.Size = new System.Drawing.Size(272, 160);
            this.dugCaseStatusHistory.TabIndex = 1;
            this.dugCaseStatusHistory.TextTrimming = Infragistics.Win.TextTrimming.Word;
            //
            // ultraLabel6
            //
            this.ultraLabel6.Location = new System.Drawing.Point(8, 0);
            this.ultraLabel6.Name = "ultraLabel6";
            this.ultraLabel6.Size = new System.Drawing.Size(112, 16);
            this.ultraLabel6.TabIndex = 0;
            this.ultraLabel6.Text = "Case Status History:";
            //
            // TxCaseStatus
            //
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(288, 180);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "TxCaseStatus";
            this.Size = new System.Drawing.Size(288, 376);
            this.VisibleChanged += new System.EventHandler(this.TxCaseStatus_VisibleChanged);
            this.panel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.RefToEB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.caseStatusCommentEB)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Refreshes at once only when visible; a hidden control picks up the new case later
        /// through TxCaseStatus_VisibleChanged.
        /// </summary>
        public void SetCase(TxCase populateWithMe)
		{			
			m_case = populateWithMe;

			if (this.Visible)
				CaseStatusRefresh();
		}

        #endregion


        #region UI populated methods

        private List<string> _allStatus;

		/// <summary>
		/// Built once and cached, with one StringValue() entry per enum value in Enum.GetValues
		/// order, so list position i is expected to match the status cast from i in
		/// UpdateBtn_Click.
		/// </summary>
		private List<string> AllStatusStrings
		{
			get
			{
				if (_allStatus == null)
				{
					_allStatus = new List<string>();
					foreach( ECaseStatus status in Enum.GetValues(typeof(ECaseStatus))) 
					{
						_allStatus.Add( status.StringValue());
					}
				}
			
				return _allStatus;
			}
		}

		public void CaseStatusRefresh()
		{
			this.Enabled = (m_case != null);
  
			try 
			{
				if (m_case == null)
				{
					CaseLabel.Text = null;
					CaseLabel.Appearance.Image = null;
					currentStatusLbl.Text = null;
					CSStatusCombo.Text = null;
                    dugCaseStatusHistory.UltraGrid.DataSource = null;
				}
				else
				{
					CaseLabel.Text = "  " + m_case.Description;
					CaseLabel.Appearance.Image = TxCaseHelper.GetIconForCase(m_case.Priority, m_case.Status, false);
					currentStatusLbl.Text = m_case.MostRecentHistoryStatusString;
					
					// Keeps the user's current pick when one past the first entry is selected; for
					// example, index 3 sets the text to AllStatusStrings[3], while index 0 or -1
					// falls back to the first entry.
					if (CSStatusCombo.SelectedIndex > 0)
						CSStatusCombo.Text = AllStatusStrings[CSStatusCombo.SelectedIndex];
					else CSStatusCombo.Text = AllStatusStrings[0];

					// Wraps the case's status history in a DisplayCollection so the grid can bind
					// to it.
					DisplayCollection displayOfHistory = new DisplayCollection(m_case.StatusHistory);
                    dugCaseStatusHistory.UltraGrid.DataSource = displayOfHistory;
                }
			}
			catch(Exception e) 
			{
				// Errors are written to the console and swallowed, so a failure partway through
				// can leave some labels updated and others stale.
				System.Console.WriteLine("Some population related exception occured : " + e.Message);
			}

		}

		#endregion

		#region user event handling functions

		/// <summary>
		/// This method is triggered by the VisibleChanged event
		/// </summary>
		private void TxCaseStatus_VisibleChanged(object sender, EventArgs e) 
		{
			// Runs on both show and hide; after refreshing, Update is enabled only when something
			// other than the first list entry is selected.
			this.Focus();
			CaseStatusRefresh();

			if (CSStatusCombo.SelectedIndex == 0) // disable it if nothing is selected
				UpdateBtn.Enabled = false;
			else
				UpdateBtn.Enabled = true;

		}

		/// <summary>
		/// This method is triggered by clicking the Update button
		/// </summary>
		private void UpdateBtn_Click(object sender, EventArgs e)
		{
			// Without this permission nothing is changed, but the reset at the end of the method
			// still clears the inputs.
			if (Password.CheckRights(EPermission.TxPlanSetCaseStatus))
			{
				string message;

				// The combo is unsorted, so its index is used directly as the enum value.
				ECaseStatus selectedStatus = (ECaseStatus) CSStatusCombo.SelectedIndex;

				if (!m_case.IsStatusChangeLegal(selectedStatus, out message))
				{
					MessageBox.Show(message, "PELNERO Treatment Planner", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				else
				{
					// Are you creating an entirely new (default) case?
					TxCaseHelper.CreateNewDefaultIfNeeded(m_case, selectedStatus);

					switch(selectedStatus)
					{
						case ECaseStatus.Proposed:
							// Only this branch checks the result; on failure the break skips the
							// referral step.
							if (m_case.ChangeCaseStatus(selectedStatus, caseStatusCommentEB.Text, DateTime.Now).Result != EDBResult.Success)
							{
								MessageBox.Show("Unable to update the status",
								"PELNERO Treatment Planner", MessageBoxButtons.OK, MessageBoxIcon.Error);
								break;
							}

							// Referral, if applicable
							if (m_ReferredToID != 0) 
							{	
								if (!m_case.ReferCaseProcedures(EProviderReferralType.To, m_ReferredToID)) 
									MessageBox.Show("Unable to refer one or more of the cases procedures.",
										"PELNERO Treatment Planner");
							}
							break;
				
						// Check these two guys, they're the ones that may kill a linked set.
						// We ask first, to make sure copying the current case into a linked
						// set won't bite us.
				
						case ECaseStatus.Accepted:
						case ECaseStatus.Rejected:

							// Rejected always asks for confirmation, with extra text when the case
							// is in a linked set; Accepted asks only when it is linked.
							if (selectedStatus == ECaseStatus.Rejected) 
							{				
								string msg = "The procedures in the selected Case will be set complete, and the Case will no longer be editable from the Treatment Planner." + 
									(m_case.AlternateCaseSet == null ? "  Continue?" : "\nThis Case will then be marked as the 'Recommended' option, and the alternates will be flagged with a status of 'Rejected'.  Continue?");
								// Declining returns before the reset at the end, so the chosen
								// status, comment and referral stay in place for another try.
								if (MessageBox.Show(msg,
									"PELNERO Treatment Planner", 
									MessageBoxButtons.YesNo, 
									MessageBoxIcon.Information) != DialogResult.Yes) 
									return;
							}
							else if (selectedStatus == ECaseStatus.Accepted && m_case.AlternateCaseSet != null) 
							{
								string msg = "The selected Case is linked to at least one other Case.\n" + 
									"Do you wish to accept the selected Case, mark it as recommended,\nand set the status of the other linked Case(s) to 'Rejected'?";

								if (MessageBox.Show(msg,
									"PELNERO Treatment Planner",
									MessageBoxButtons.OKCancel,
									MessageBoxIcon.Question) != DialogResult.OK) 
									return;
							}
				
							// A "regular" update will fall through to here.
							if (m_case.AlternateCaseSet == null) 
							{
								// An unlinked case is saved with the comment the user typed.
								m_case.ChangeCaseStatus(selectedStatus, caseStatusCommentEB.Text, DateTime.Now);
							}
							else 
							{
								// For a linked set, the typed comment is replaced by a "Case
								// printed by user:" note naming the logged-in id, or "unknown"
								// when there is none.
								string printLogComment = string.Empty;
								string userID = Password.GetLoggedUserId();

								if (userID == null)
									printLogComment = "Case printed by user: unknown";
								else
									printLogComment = "Case printed by user: " + userID;

								m_case.ChangeCaseStatus(selectedStatus, printLogComment, System.DateTime.Now);
							}

							break;

						// Every other status is saved with the typed comment and no extra prompt.
						default:     
							// Anything else falls through (we check for this before)
							m_case.ChangeCaseStatus(selectedStatus, caseStatusCommentEB.Text, System.DateTime.Now);
							break;
					}
				}
			}

			// Setting index 0 raises CSStatusCombo_SelectedIndexChanged, which disables Update and
			// the referral controls until a new status is picked.
			CSStatusCombo.SelectedIndex = 0;
			caseStatusCommentEB.Text = string.Empty;
			RefToEB.Clear();
			m_ReferredToID = 0;
		}
		
		/// <summary>
		/// This method is triggered by clicking the '>...' button.
		/// </summary>
		private void SelectRefBtn_Click(object sender, System.EventArgs e)
		{
			// Stored even when the lookup returns zero or less, but the name and the Update button
			// change only for a positive id.
			m_ReferredToID = ReferralFuncs.LaunchRefFind(EProviderReferralType.To);

			if (m_ReferredToID > 0)
			{	
				string name;
				TxReferralRecord rec = new TxReferralRecord(m_ReferredToID);
				// Builds "Last, First M"; a specialty description is appended in brackets only
				// when SpecialtyId is nonzero.
				name = rec.LastName + ", " + rec.FirstName + " " +  rec.MI;
				if (rec.SpecialtyId != 0) 
				{				
					Rallato.PORep.Referral.ReferralSpecialtyRecord s = 
						new Rallato.PORep.Referral.ReferralSpecialtyRecord(rec.SpecialtyId);			
					name += " (" + s.Description + ")";
				}				
				
				RefToEB.Text = "TO: " + name;
				// Index 6 leaves Update disabled, so choosing a referral here is what lets that
				// status be applied.
				UpdateBtn.Enabled = true;
			}
		}	
		
		/// <summary>
		/// This method is triggered by selecting a new value from the Status list.
		/// </summary>
		private void CSStatusCombo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// This Combo box isn't sorted.
			if (CSStatusCombo.SelectedIndex == 0)
			{
				// The first entry stands for no choice, so nothing can be applied and no referral
				// can be picked.
				UpdateBtn.Enabled = false;
				ReferredLbl.Enabled = false;
				RefToEB.Enabled = false;
				SelectRefBtn.Enabled = false;
			}
			else if (CSStatusCombo.SelectedIndex == 6) // Src: ODPOAssit.POAssist.Progress.TxCases.ECaseStatus
			{
				// Index 6 is the only entry that allows picking a referral; Update waits for
				// SelectRefBtn_Click.
				ReferredLbl.Enabled = true;
				RefToEB.Enabled = true;
				SelectRefBtn.Enabled = true;
				UpdateBtn.Enabled = false;
			}
			else
			{
				// Any other status can be applied at once and hides the referral controls.
				ReferredLbl.Enabled = false;
				RefToEB.Enabled = false;
				SelectRefBtn.Enabled = false;
				UpdateBtn.Enabled = true;
			}
		}
        #endregion

        #region ITxExplorerBarSubControl Members



        /// <summary>
        /// The case comes in through SetCase, so a patient change needs no work here.
        /// </summary>
        public void SetPatient(Rallato.POAssist.Patient pat)
        {
            // do nothing
        }

        /// <summary>
        /// Refreshes even when hidden, unlike SetCase.
        /// </summary>
        public void DataRefresh()
        {
            CaseStatusRefresh();
        }

        #endregion
    }
}

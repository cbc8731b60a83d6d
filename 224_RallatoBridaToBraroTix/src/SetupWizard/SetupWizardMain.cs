/*
 * Runs a multi-step setup wizard as an MDI container. A left-docked menu strip lists the steps,
 * and each step is a child pane form built over the WizardSettings object, which is passed to it
 * by ref. The constructor reads a data-sync registry flag, the business region and the loaded
 * settings to decide which steps are available, then MenuModifer enables or greys out their menu
 * items. Panes move through the wizard by calling NextHandler, BackHandler or CancelHandler, which
 * close the active child and walk availablePanes to the adjacent available step before calling
 * LaunchPane. Menu clicks jump straight to a step, but only after wizSettings.completedOnce is
 * set, and noErrorFlag can hold the user on the current pane.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Rallato.Common;
using Rallato.BridaTo.BraroTix.Properties;
using Rallato.BridaTo.BraroTix.SetupWizard;
using Rallato.Shared.Nondb;

namespace Rallato.BridaTo.BraroTix.SetupWizard
{
		public class SetupWizardMain : Rallato.Controls.RallatoForm
		{
				/// <summary>
				/// Settings object handed by ref to every pane constructor in LaunchPane, so all
				/// panes and this form work against the same instance.
				/// </summary>
				private WizardSettings wizSettings = new WizardSettings();
				/// <summary>
				/// Availability per step, indexed by casting a Child value to int. Next and Back
				/// skip any step whose slot is false, and MenuModifer keeps it in line with the
				/// menu item's enabled state. Slots the constructor never assigns stay false.
				/// </summary>
				private bool[] availablePanes;
				/// <summary>
				/// Menu item Name per step, indexed like availablePanes, used by MenuModifer to
				/// look the item up. Start, WebSync and Finish get no name, and the Corr slot stays
				/// null when data sync is on.
				/// </summary>
				private string[] menuNames;
				/// <summary>
				/// Starts true. While it is false, a menu click closes the active pane and reopens
				/// that same pane instead of moving to the clicked step.
				/// </summary>
				private bool m_noErrorFlag = true;
				/// <summary>
				/// When true, the Correspondence step is removed from the menu and left out of the
				/// sequence, so WebSync links directly to Patient Upload in both directions.
				/// </summary>
				private bool m_isDataSyncEnabled;
				/// <summary>
				/// When true, Patient Financing is hidden and unavailable, and Referral Upload and
				/// Claim Tracking are forced off whatever the settings say.
				/// </summary>
				private bool isCanadianLocalization;

				private System.ComponentModel.IContainer components;
				private System.Windows.Forms.MenuStrip MainMenu;
				private System.Windows.Forms.ToolStripMenuItem startToolStripMenuItem;
				private System.Windows.Forms.ToolStripMenuItem webSyncToolStripMenuItem;
				private System.Windows.Forms.ToolStripMenuItem correspondenceToolStripMenuItem;
				private System.Windows.Forms.ToolStripMenuItem patientUploadToolStripMenuItem;
				private System.Windows.Forms.ToolStripMenuItem patientFinancingToolStripMenuItem;
				private System.Windows.Forms.ToolStripMenuItem referralUploadToolStripMenuItem;
				private System.Windows.Forms.ToolStripMenuItem insuranceEligibilityToolStripMenuItem;
				private System.Windows.Forms.ToolStripMenuItem insuranceClaimTrackingToolStripMenuItem;
				private System.Windows.Forms.ToolStripMenuItem finishToolStripMenuItem;
				private System.Windows.Forms.ToolStripMenuItem questUploadtoolStripMenuItem1;
				private System.Windows.Forms.Label label1;
				private System.Windows.Forms.PictureBox pictureBox1;

				public SetupWizardMain()
				{
				  InitializeComponent();
				  isCanadianLocalization = BussinessRegionGetter.BusinessRuleRegion == EBusinessRuleRegion.Canada;
				  // The label's location is in form client coordinates. It is converted to screen
				  // and then to picture-box coordinates before reparenting so that it stays in
				  // place, e.g. (9,277) over a box at (0,230) becomes (9,47). A Transparent back
				  // colour then shows the picture box image behind the text.
				  Point p = this.PointToScreen(this.label1.Location);
				  p = this.pictureBox1.PointToClient(p);
				  this.label1.Parent = this.pictureBox1;
				  this.label1.Location = p;
				  this.label1.BackColor = Color.Transparent;

				  // Only the exact string "true" enables data sync. A missing value falls back to
				  // "false".
				  this.m_isDataSyncEnabled = RegFuncs.GetInfString("WebSync", "DataSyncEnabled", "false") == "true";

				  this.menuNames = new string[10];
				  // With data sync on, the Correspondence item is removed rather than disabled,
				  // and its name slot stays null, so MenuModifer is never called for it below.
				  if (this.m_isDataSyncEnabled)
					this.MainMenu.Items.Remove(this.correspondenceToolStripMenuItem);
				  else
					this.menuNames[(int)Child.Corr] = "correspondenceToolStripMenuItem";
				  this.menuNames[(int)Child.PatUp] = "patientUploadToolStripMenuItem";
				  this.menuNames[(int)Child.QuestUp] = "questUploadtoolStripMenuItem1";
				  this.menuNames[(int)Child.PatFin] = "patientFinancingToolStripMenuItem";
				  this.menuNames[(int)Child.RefUp] = "referralUploadToolStripMenuItem";
				  this.menuNames[(int)Child.InsElig] = "insuranceEligibilityToolStripMenuItem";
				  this.menuNames[(int)Child.InsTrack] = "insuranceClaimTrackingToolStripMenuItem";

				  // A failed load is swallowed, so the flags below use whatever state
				  // WebSyncSettings is in after the failed call.
				  try
				  {
					// Set initial status of panes
					wizSettings.LoadSettings();
				  }
				  catch
				  {
					//ignored
				  }
				  // Start, WebSync, InsElig and Finish are not assigned here and stay false. Next
				  // and Back never test Start or Finish, because they launch them unconditionally
				  // at the ends of each chain.
				  availablePanes = new bool[10];
				  if (!this.m_isDataSyncEnabled)
					this.availablePanes[(int)Child.Corr] = wizSettings.WebSyncSettings.correspondenceUpload;
				  this.availablePanes[(int)Child.PatUp] = wizSettings.WebSyncSettings.patientUpload;
				  this.availablePanes[(int)Child.QuestUp] = wizSettings.WebSyncSettings.patQuestUpload;
				  // Patient Financing depends on region only, not on any WebSyncSettings flag.
				  this.availablePanes[(int)Child.PatFin] = !isCanadianLocalization;
				  this.availablePanes[(int)Child.RefUp] = !isCanadianLocalization && wizSettings.WebSyncSettings.referralUpload;
				  this.availablePanes[(int)Child.InsTrack] = !isCanadianLocalization && wizSettings.WebSyncSettings.insClaimTrackUpload;

				  // Set Menu View
				  patientFinancingToolStripMenuItem.Visible	  = !isCanadianLocalization;
				  // The item is hidden, and because availablePanes[InsElig] stays false, Next and
				  // Back step over this pane.
				  insuranceEligibilityToolStripMenuItem.Visible = false; // this panel is currently unavailable
				  // !(Canada || !flag) is the same as !Canada && flag. Outside Canada with
				  // insClaimTrackUpload true the item shows, and in Canada it stays hidden
				  // whatever the flag.
				  insuranceClaimTrackingToolStripMenuItem.Visible = !(isCanadianLocalization || !wizSettings.WebSyncSettings.insClaimTrackUpload); 

				  // MenuModifer stores the same availability values again and also sets each
				  // item's Enabled state and its normal or greyed image.
				  if (!this.m_isDataSyncEnabled)
					MenuModifer(Child.Corr, wizSettings.WebSyncSettings.correspondenceUpload);
				  MenuModifer(Child.PatUp, wizSettings.WebSyncSettings.patientUpload);
				  MenuModifer(Child.QuestUp, wizSettings.WebSyncSettings.patQuestUpload);
				  MenuModifer(Child.RefUp, !isCanadianLocalization && wizSettings.WebSyncSettings.referralUpload);
				  MenuModifer(Child.InsTrack, (!(isCanadianLocalization || !wizSettings.WebSyncSettings.insClaimTrackUpload)));

        }

				/// <summary>
				/// Shows one step. It sets the sidebar caption and picture (Start and Finish use a
				/// captionless variant), gives the step's menu item its highlighted image, and
				/// opens the pane as an MDI child over wizSettings. It doesn't close the current
				/// child, so callers close ActiveMdiChild first. Child values with no case, such as
				/// InsElig, reach default and open nothing.
				/// </summary>
				private void LaunchPane(Child launchMe)
				{

					// Launch next pane.
					switch(launchMe)
					{
						case Child.Start:
								label1.Text = "";
								pictureBox1.BackgroundImage = Resources.BottomSideBarStart;
								startToolStripMenuItem.BackgroundImage = Resources.start_hl;
								StartPane start = new StartPane(this, ref wizSettings);
								start.MdiParent = this;
								// Only the Start pane gets a Tag naming its step.
								start.Tag = Child.Start;
								start.Show();
							break;
						case Child.WebSync:
								label1.Text = Resources.WebSyncStr;
								pictureBox1.BackgroundImage = Resources.BottomSideBar;
								webSyncToolStripMenuItem.BackgroundImage = Resources.wizSync_hl;
								WebSyncPane WS = new WebSyncPane(this, ref wizSettings);
								WS.MdiParent = this;
								WS.Show();
							  break;
						case Child.Corr:
								label1.Text = Resources.CorrStr;
								pictureBox1.BackgroundImage = Resources.BottomSideBar;
								correspondenceToolStripMenuItem.BackgroundImage = Resources.correspond_hl;
								CorrespondencePane CP = new CorrespondencePane(this, ref wizSettings);
								CP.MdiParent = this;
								CP.Show();
							  break;
						case Child.PatUp:
								label1.Text = Resources.PatUpStr;
								pictureBox1.BackgroundImage = Resources.BottomSideBar;
								patientUploadToolStripMenuItem.BackgroundImage = Resources.patUpload_hl;
								PatientUploadPane PUP = new PatientUploadPane(this, ref wizSettings);
								PUP.MdiParent = this;
								PUP.Show();
							  break;
						case Child.QuestUp:
								label1.Text = Resources.QuestUpStr;
								pictureBox1.BackgroundImage = Resources.BottomSideBar;
								questUploadtoolStripMenuItem1.BackgroundImage = Resources.questionnaire_hl;
								PatQuestUploadPane PQU = new PatQuestUploadPane(this, ref wizSettings);
								PQU.MdiParent = this;
								PQU.Show();
							  break;
						case Child.PatFin:
								label1.Text = Resources.PatFinStr;
								pictureBox1.BackgroundImage = Resources.BottomSideBar;
								patientFinancingToolStripMenuItem.BackgroundImage = Resources.patFinance_hl;
								PatientFinancePane PFP = new PatientFinancePane(this, ref wizSettings);
								PFP.MdiParent = this;
								PFP.Show();
							  break;
						case Child.RefUp:
								label1.Text = Resources.RefUpStr;
								pictureBox1.BackgroundImage = Resources.BottomSideBar;
								referralUploadToolStripMenuItem.BackgroundImage = Resources.refUpload_hl;
								ReferralUploadPane RF = new ReferralUploadPane(this, ref wizSettings);
								RF.MdiParent = this;
								RF.Show();
							  break;
						case Child.InsTrack:
								label1.Text = Resources.InsTrackStr;
								pictureBox1.BackgroundImage = Resources.BottomSideBar;
								insuranceClaimTrackingToolStripMenuItem.BackgroundImage = Resources.insClaim_hl;
								InsClaimTrackingPane ICP = new InsClaimTrackingPane(this, ref wizSettings);
								ICP.MdiParent = this;
								ICP.Show();
							  break;
						case Child.Finish:
								label1.Text = "";
								pictureBox1.BackgroundImage = Resources.BottomSideBarStart;
								finishToolStripMenuItem.BackgroundImage = Resources.finish_hl;
								FinishPane finish = new FinishPane(this, ref wizSettings);
								finish.MdiParent = this;
								finish.Show();
							  break;
						default:
							break;
					}
				}

				public void CancelHandler()
				{
					// On Yes, the active pane closes first and then the wizard form. On No, the
					// current pane stays open.
					if (MessageBox.Show("If you cancel the Wizard, all changes will be lost. Are you sure you want to cancel?", "Warning - Cancel WebSync Wizard", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
					{
						this.ActiveMdiChild.Close();
						this.Close();
					}
				}

				/// <summary>
				/// Closes the current pane, then walks backward from callingChild. Each branch
				/// returns the caller's menu image from highlighted to normal, then either launches
				/// the previous step if it is available or makes that step the new caller and
				/// loops. The chain ends at WebSync, which always launches Start. Example: going
				/// Back from QuestUp with PatUp unavailable and data sync off makes PatUp the
				/// caller, which then launches Corr if Corr is available.
				/// </summary>
				public void BackHandler(Child callingChild)
				{
					this.ActiveMdiChild.Close();
					bool bReady = false;
					while(!bReady)
					{
						if(callingChild == Child.WebSync)
						{
							this.webSyncToolStripMenuItem.BackgroundImage = Resources.wizSync;
							this.LaunchPane(Child.Start);
							bReady = true;
						}
						else if(callingChild == Child.Corr)
						{
							// The normal image is restored only for an available step. An
							// unavailable one keeps the greyed image MenuModifer gave it.
							if(this.availablePanes[(int)Child.Corr])
								this.correspondenceToolStripMenuItem.BackgroundImage = Resources.correspond;
							this.LaunchPane(Child.WebSync);
							bReady = true;
						}
						else if(callingChild == Child.PatUp)
						{
							if(this.availablePanes[(int)Child.PatUp])
								this.patientUploadToolStripMenuItem.BackgroundImage = Resources.patUpload;
							// With data sync on, Correspondence is out of the sequence and the
							// previous step is WebSync. Unless MenuModifer has set
							// availablePanes[WebSync], that slot is false, so WebSync becomes the
							// caller and the loop launches Start.
							if (this.m_isDataSyncEnabled)
							{
								if (this.availablePanes[(int) Child.WebSync])
								{
									this.LaunchPane(Child.WebSync);
									bReady = true;
								}
								else
								{
									callingChild = Child.WebSync;
								}
							}
							else
							{
								if (this.availablePanes[(int) Child.Corr])
								{
									this.LaunchPane(Child.Corr);
									bReady = true;
								}
								else
								{
									callingChild = Child.Corr;
								}
							}
						}
						else if(callingChild == Child.QuestUp)
						{
							if(this.availablePanes[(int)Child.QuestUp])
								this.questUploadtoolStripMenuItem1.BackgroundImage = Resources.questionnaire;
							if(this.availablePanes[(int)Child.PatUp])
							{
								this.LaunchPane(Child.PatUp);
								bReady = true;
							}
							else
							{
								callingChild = Child.PatUp;
							}
						}
						else if(callingChild == Child.PatFin)
						{
							// Patient Financing's image is reset without checking its
							// availability, unlike the other steps.
							this.patientFinancingToolStripMenuItem.BackgroundImage  = Resources.patFinance;
							if(this.availablePanes[(int)Child.QuestUp])
							{
								this.LaunchPane(Child.QuestUp);
								bReady = true;
							}
							else
							{
								callingChild = Child.QuestUp;
							}
						}
						else if(callingChild == Child.RefUp)
						{
							if(this.availablePanes[(int)Child.RefUp])
								this.referralUploadToolStripMenuItem.BackgroundImage = Resources.refUpload;
							if(this.availablePanes[(int)Child.PatFin])
							{
								this.LaunchPane(Child.PatFin);
								bReady = true;
							}
							else
							{
								callingChild = Child.PatFin;
							}
						}
						else if(callingChild == Child.InsElig)
						{
							if(this.availablePanes[(int)Child.InsElig])
								this.insuranceEligibilityToolStripMenuItem.BackgroundImage = Resources.insElig;
							if(this.availablePanes[(int)Child.RefUp])
							{
								this.LaunchPane(Child.RefUp);
								bReady = true;
							}
							else
							{
								callingChild = Child.RefUp;
							}
						}
						else if(callingChild == Child.InsTrack)
						{
							if(this.availablePanes[(int)Child.InsTrack])
								this.insuranceClaimTrackingToolStripMenuItem.BackgroundImage = Resources.insClaim;
							if(this.availablePanes[(int)Child.InsElig])
							{
								this.LaunchPane(Child.InsElig);
								bReady = true;
							}
							else
							{
								callingChild = Child.InsElig;
							}
						}
						else if(callingChild == Child.Finish)
						{
							this.finishToolStripMenuItem.BackgroundImage = Resources.finish;
							if(this.availablePanes[(int)Child.InsTrack])
							{
								this.LaunchPane(Child.InsTrack);
								bReady = true;
							}
							else
							{
								callingChild = Child.InsTrack;
							}
						}
					}
				}

				/// <summary>
				/// Closes the current pane and walks forward in the same way as BackHandler, ending
				/// at InsTrack, which always launches Finish. Example: Next from WebSync with data
				/// sync off and Corr unavailable makes Corr the caller. Corr then launches PatUp if
				/// it is available, and otherwise PatUp becomes the caller and QuestUp is tried.
				/// </summary>
				public void NextHandler(Child callingChild)
				{
					this.ActiveMdiChild.Close();
					bool bReady = false;
					while(!bReady)
					{
						if(callingChild == Child.Start)
						{
							this.startToolStripMenuItem.BackgroundImage = Resources.start;
							this.LaunchPane(Child.WebSync);
							bReady = true;
						}
						else if(callingChild == Child.WebSync)
						{
							this.webSyncToolStripMenuItem.BackgroundImage = Resources.wizSync;
							// With data sync on, Correspondence is skipped entirely and Patient
							// Upload is the next candidate.
							if (this.m_isDataSyncEnabled)
							{
								if (this.availablePanes[(int) Child.PatUp])
								{
									this.LaunchPane(Child.PatUp);
									bReady = true;
								}
								else
								{
									callingChild = Child.PatUp;
								}
							}
							else
							{
								if (this.availablePanes[(int)Child.Corr])
								{
									this.LaunchPane(Child.Corr);
									bReady = true;
								}
								else
								{
									callingChild = Child.Corr;
								}
							}
						}
						else if(callingChild == Child.Corr)
						{
							if(this.availablePanes[(int)Child.Corr])
								this.correspondenceToolStripMenuItem.BackgroundImage = Resources.correspond;
							if(this.availablePanes[(int)Child.PatUp])
							{
								this.LaunchPane(Child.PatUp);
								bReady = true;
							}
							else
							{
								callingChild = Child.PatUp;
							}
						}
						else if(callingChild == Child.PatUp)
						{
							if(this.availablePanes[(int)Child.PatUp])
								this.patientUploadToolStripMenuItem.BackgroundImage = Resources.patUpload;
							if(this.availablePanes[(int)Child.QuestUp])
							{
								this.LaunchPane(Child.QuestUp);
								bReady = true;
							}
							else
							{
								callingChild = Child.QuestUp;
							}
						}
						else if(callingChild == Child.QuestUp)
						{
							if(this.availablePanes[(int)Child.QuestUp])
								this.questUploadtoolStripMenuItem1.BackgroundImage = Resources.questionnaire;
							if(this.availablePanes[(int)Child.PatFin])
							{
								this.LaunchPane(Child.PatFin);
								bReady = true;
							}
							else
							{
								callingChild = Child.PatFin;
							}
						}
						else if(callingChild == Child.PatFin)
						{
							this.patientFinancingToolStripMenuItem.BackgroundImage = Resources.patFinance;
							if(this.availablePanes[(int)Child.RefUp])
							{
								this.LaunchPane(Child.RefUp);
								bReady = true;
							}
							else
							{
								callingChild = Child.RefUp;
							}
						}
						else if(callingChild == Child.RefUp)
						{
							if(this.availablePanes[(int)Child.RefUp])
								this.referralUploadToolStripMenuItem.BackgroundImage = Resources.refUpload;
							if(this.availablePanes[(int)Child.InsElig])
							{
								this.LaunchPane(Child.InsElig);
								bReady = true;
							}
							else
							{
								callingChild = Child.InsElig;
							}
						}
						else if(callingChild == Child.InsElig)
						{
							if(this.availablePanes[(int)Child.InsElig])
								this.insuranceEligibilityToolStripMenuItem.BackgroundImage = Resources.insElig;
							if(this.availablePanes[(int)Child.InsTrack])
							{
								this.LaunchPane(Child.InsTrack);
								bReady = true;
							}
							else
							{
								callingChild = Child.InsTrack;
							}
						}
						else if(callingChild == Child.InsTrack)
						{
							if(this.availablePanes[(int)Child.InsTrack])
								this.insuranceClaimTrackingToolStripMenuItem.BackgroundImage = Resources.insClaim;
							this.LaunchPane(Child.Finish);
							bReady = true;
						}
					}
				}

				/// <summary>
				/// Records a step's availability, then finds its menu item by the menuNames entry,
				/// including nested items, and sets Enabled with the matching normal or _dis image.
				/// The availability is written before the lookup, so Next and Back honour it even
				/// if no item is found. Steps with no branch below keep their current image.
				/// </summary>
				public void MenuModifer(Child changeMe, bool turniton)
				{
					this.availablePanes[(int)changeMe] = turniton;
					ToolStripItem[] pane = this.MainMenu.Items.Find(this.menuNames[(int)changeMe], true);
					if(pane.Length != 0)
					{
						pane[0].Enabled = turniton;
						if(turniton)
						{
							if(changeMe == Child.Corr)
								this.correspondenceToolStripMenuItem.BackgroundImage = Resources.correspond;
							else if(changeMe == Child.PatUp)
								this.patientUploadToolStripMenuItem.BackgroundImage = Resources.patUpload;
							else if(changeMe == Child.QuestUp)
								this.questUploadtoolStripMenuItem1.BackgroundImage = Resources.questionnaire;
							else if(changeMe == Child.RefUp)
								this.referralUploadToolStripMenuItem.BackgroundImage = Resources.refUpload;
							else if(changeMe == Child.InsElig)
								this.insuranceEligibilityToolStripMenuItem.BackgroundImage = Resources.insElig;
							else if(changeMe == Child.InsTrack)
								this.insuranceClaimTrackingToolStripMenuItem.BackgroundImage = Resources.insClaim;
						}
						else
						{
							if(changeMe == Child.Corr)
								this.correspondenceToolStripMenuItem.BackgroundImage = Resources.correspond_dis;
							else if(changeMe == Child.PatUp)
								this.patientUploadToolStripMenuItem.BackgroundImage = Resources.patUpload_dis;
							else if(changeMe == Child.QuestUp)
								this.questUploadtoolStripMenuItem1.BackgroundImage = Resources.questionnaire_dis;
							else if(changeMe == Child.RefUp)
								this.referralUploadToolStripMenuItem.BackgroundImage = Resources.refUpload_dis;
							else if(changeMe == Child.InsElig)
								this.insuranceEligibilityToolStripMenuItem.BackgroundImage = Resources.insElig_dis;
							else if(changeMe == Child.InsTrack)
								this.insuranceClaimTrackingToolStripMenuItem.BackgroundImage = Resources.insClaim_dis;
						}
					}
				}

				public void TitleModifier(string title)
				{
					this.Text = title;
				}

				#region Windows Form Designer generated code
				/// <summary>
				/// Clean up any resources being used.
				/// </summary>
				protected override void Dispose( bool disposing )
				{
					// Designer components are released only on explicit disposal, while
					// base.Dispose runs in both cases.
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
				/// Required method for Designer support - do not modify
				/// the contents of this method with the code editor.
				/// </summary>
				private void InitializeComponent()
				{
					System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetupWizardMain));
					this.label1 = new System.Windows.Forms.Label();
					this.pictureBox1 = new System.Windows.Forms.PictureBox();
					this.MainMenu = new System.Windows.Forms.MenuStrip();
					this.startToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
					this.webSyncToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
					this.correspondenceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
					this.patientUploadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
					this.questUploadtoolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
					this.patientFinancingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
					this.referralUploadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
					this.insuranceEligibilityToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
					this.insuranceClaimTrackingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
					this.finishToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
					((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
					this.MainMenu.SuspendLayout();
					this.SuspendLayout();
					// 
					// label1
					// 
					this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
					this.label1.ForeColor = System.Drawing.SystemColors.ControlLightLight;
					this.label1.Location = new System.Drawing.Point(9, 277);
					this.label1.Name = "label1";
					this.label1.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
					this.label1.Size = new System.Drawing.Size(142, 193);
					this.label1.TabIndex = 5;
					this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
					// 
					// pictureBox1
					// 
					this.pictureBox1.Location = new System.Drawing.Point(0, 230);
					this.pictureBox1.Name = "pictureBox1";
					this.pictureBox1.Size = new System.Drawing.Size(158, 264);
					this.pictureBox1.TabIndex = 9;
					this.pictureBox1.TabStop = false;
					// 
					// MainMenu
					// 
					this.MainMenu.AutoSize = false;
					this.MainMenu.BackColor = System.Drawing.Color.Transparent;
					this.MainMenu.BackgroundImage = global::Rallato.BridaTo.BraroTix.Properties.Resources.topBkg;
					this.MainMenu.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
					this.MainMenu.Dock = System.Windows.Forms.DockStyle.Left;
					this.MainMenu.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
					this.MainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.startToolStripMenuItem,
            this.webSyncToolStripMenuItem,
            this.correspondenceToolStripMenuItem,
            this.patientUploadToolStripMenuItem,
            this.questUploadtoolStripMenuItem1,
            this.patientFinancingToolStripMenuItem,
            this.referralUploadToolStripMenuItem,
            this.insuranceEligibilityToolStripMenuItem,
            this.insuranceClaimTrackingToolStripMenuItem,
            this.finishToolStripMenuItem});
					this.MainMenu.Location = new System.Drawing.Point(0, 0);
					this.MainMenu.Name = "MainMenu";
					this.MainMenu.Padding = new System.Windows.Forms.Padding(0);
					this.MainMenu.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
					this.MainMenu.Size = new System.Drawing.Size(157, 491);
					this.MainMenu.Stretch = false;
					this.MainMenu.TabIndex = 1;
					this.MainMenu.Text = "menuStrip1";
					// 
					// startToolStripMenuItem
					// 
					this.startToolStripMenuItem.BackgroundImage = global::Rallato.BridaTo.BraroTix.Properties.Resources.start;
					this.startToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
					this.startToolStripMenuItem.ForeColor = System.Drawing.SystemColors.HighlightText;
					this.startToolStripMenuItem.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
					this.startToolStripMenuItem.Name = "startToolStripMenuItem";
					this.startToolStripMenuItem.Size = new System.Drawing.Size(156, 23);
					this.startToolStripMenuItem.Tag = "- Start";
					this.startToolStripMenuItem.Text = " ";
					this.startToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
					this.startToolStripMenuItem.Click += new System.EventHandler(this.startToolStripMenuItem_Click);
					// 
					// webSyncToolStripMenuItem
					// 
					this.webSyncToolStripMenuItem.BackgroundImage = global::Rallato.BridaTo.BraroTix.Properties.Resources.wizSync;
					this.webSyncToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
					this.webSyncToolStripMenuItem.ForeColor = System.Drawing.SystemColors.HighlightText;
					this.webSyncToolStripMenuItem.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
					this.webSyncToolStripMenuItem.Name = "webSyncToolStripMenuItem";
					this.webSyncToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
					this.webSyncToolStripMenuItem.Tag = "- WebSync";
					this.webSyncToolStripMenuItem.Text = " ";
					this.webSyncToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
					this.webSyncToolStripMenuItem.Click += new System.EventHandler(this.webSyncToolStripMenuItem_Click);
					// 
					// correspondenceToolStripMenuItem
					// 
					this.correspondenceToolStripMenuItem.BackgroundImage = global::Rallato.BridaTo.BraroTix.Properties.Resources.correspond;
					this.correspondenceToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
					this.correspondenceToolStripMenuItem.ForeColor = System.Drawing.SystemColors.HighlightText;
					this.correspondenceToolStripMenuItem.Name = "correspondenceToolStripMenuItem";
					this.correspondenceToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
					this.correspondenceToolStripMenuItem.Tag = " - Correspondence";
					this.correspondenceToolStripMenuItem.Text = " ";
					this.correspondenceToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
					this.correspondenceToolStripMenuItem.Click += new System.EventHandler(this.correspondenceToolStripMenuItem_Click);
					// 
					// patientUploadToolStripMenuItem
					// 
					this.patientUploadToolStripMenuItem.BackgroundImage = global::Rallato.BridaTo.BraroTix.Properties.Resources.patUpload;
					this.patientUploadToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
					this.patientUploadToolStripMenuItem.ForeColor = System.Drawing.SystemColors.HighlightText;
					this.patientUploadToolStripMenuItem.Name = "patientUploadToolStripMenuItem";
					this.patientUploadToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
					this.patientUploadToolStripMenuItem.Tag = "- Patient Upload";
					this.patientUploadToolStripMenuItem.Text = "  ";
					this.patientUploadToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
					this.patientUploadToolStripMenuItem.Click += new System.EventHandler(this.patientUploadToolStripMenuItem_Click);
					// 
					// questUploadtoolStripMenuItem1
					// 
					this.questUploadtoolStripMenuItem1.BackgroundImage = global::Rallato.BridaTo.BraroTix.Properties.Resources.questionnaire;
					this.questUploadtoolStripMenuItem1.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
					this.questUploadtoolStripMenuItem1.ForeColor = System.Drawing.SystemColors.HighlightText;
					this.questUploadtoolStripMenuItem1.Name = "questUploadtoolStripMenuItem1";
					this.questUploadtoolStripMenuItem1.Size = new System.Drawing.Size(156, 27);
					this.questUploadtoolStripMenuItem1.Tag = "- Questionnaire Upload";
					this.questUploadtoolStripMenuItem1.Text = "  ";
					this.questUploadtoolStripMenuItem1.Click += new System.EventHandler(this.questUploadtoolStripMenuItem1_Click);
					// 
					// patientFinancingToolStripMenuItem
					// 
					this.patientFinancingToolStripMenuItem.BackgroundImage = global::Rallato.BridaTo.BraroTix.Properties.Resources.patFinance;
					this.patientFinancingToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
					this.patientFinancingToolStripMenuItem.ForeColor = System.Drawing.SystemColors.HighlightText;
					this.patientFinancingToolStripMenuItem.Name = "patientFinancingToolStripMenuItem";
					this.patientFinancingToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
					this.patientFinancingToolStripMenuItem.Tag = "- Patient Financing";
					this.patientFinancingToolStripMenuItem.Text = "  ";
					this.patientFinancingToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
					this.patientFinancingToolStripMenuItem.Click += new System.EventHandler(this.patientFinancingToolStripMenuItem_Click);
					// 
					// referralUploadToolStripMenuItem
					// 
					this.referralUploadToolStripMenuItem.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("referralUploadToolStripMenuItem.BackgroundImage")));
					this.referralUploadToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
					this.referralUploadToolStripMenuItem.ForeColor = System.Drawing.SystemColors.HighlightText;
					this.referralUploadToolStripMenuItem.Name = "referralUploadToolStripMenuItem";
					this.referralUploadToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
					this.referralUploadToolStripMenuItem.Tag = "- Referral Upload";
					this.referralUploadToolStripMenuItem.Text = "  ";
					this.referralUploadToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
					this.referralUploadToolStripMenuItem.Click += new System.EventHandler(this.referralUploadToolStripMenuItem_Click);
					// 
					// insuranceClaimTrackingToolStripMenuItem
					// 
					this.insuranceClaimTrackingToolStripMenuItem.BackgroundImage = global::Rallato.BridaTo.BraroTix.Properties.Resources.insClaim;
					this.insuranceClaimTrackingToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
					this.insuranceClaimTrackingToolStripMenuItem.ForeColor = System.Drawing.SystemColors.HighlightText;
					this.insuranceClaimTrackingToolStripMenuItem.Name = "insuranceClaimTrackingToolStripMenuItem";
					this.insuranceClaimTrackingToolStripMenuItem.Size = new System.Drawing.Size(156, 27);
					this.insuranceClaimTrackingToolStripMenuItem.Tag = "- Insurance Claim Tracking";
					this.insuranceClaimTrackingToolStripMenuItem.Text = "  ";
					this.insuranceClaimTrackingToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
					this.insuranceClaimTrackingToolStripMenuItem.Click += new System.EventHandler(this.insuranceClaimTrackingToolStripMenuItem_Click);
					// 
					// finishToolStripMenuItem
					// 
					this.finishToolStripMenuItem.BackgroundImage = global::Rallato.BridaTo.BraroTix.Properties.Resources.finish;
					this.finishToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
					this.finishToolStripMenuItem.ForeColor = System.Drawing.SystemColors.HighlightText;
					this.finishToolStripMenuItem.Name = "finishToolStripMenuItem";
					this.finishToolStripMenuItem.Size = new System.Drawing.Size(156, 23);
					this.finishToolStripMenuItem.Tag = "- Finish";
					this.finishToolStripMenuItem.Text = " ";
					this.finishToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
					this.finishToolStripMenuItem.Click += new System.EventHandler(this.finishToolStripMenuItem_Click);
					// 
					// SetupWizardMain
					// 
					this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
					this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
					this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
					this.ClientSize = new System.Drawing.Size(782, 493);
					this.Controls.Add(this.pictureBox1);
					this.Controls.Add(this.label1);
					this.Controls.Add(this.MainMenu);
					this.Cursor = System.Windows.Forms.Cursors.Default;
					this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
					this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
					this.IsMdiContainer = true;
					this.MainMenuStrip = this.MainMenu;
					this.MaximizeBox = false;
					this.MaximumSize = new System.Drawing.Size(798, 531);
					this.MinimizeBox = false;
					this.MinimumSize = new System.Drawing.Size(798, 531);
					this.Name = "SetupWizardMain";
					this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
					this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
					this.Load += new System.EventHandler(this.SetupWizardMain_Load);
					((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
					this.MainMenu.ResumeLayout(false);
					this.MainMenu.PerformLayout();
					this.ResumeLayout(false);

				}
				#endregion


				/// <summary>
				/// Opens the Start pane once the form loads, after the constructor has settled
				/// availability and menu state.
				/// </summary>
				private void SetupWizardMain_Load(object sender, System.EventArgs e)
				{
					LaunchPane(Child.Start);
				}

				private void finishToolStripMenuItem_Click(object sender, System.EventArgs e)
				{
					// Menu jumps work only after wizSettings.completedOnce is true, and before
					// that a click does nothing. The active pane's Name is captured before closing
					// so that its menu image can be restored. If noErrorFlag is false,
					// LaunchLastPane reopens that same pane instead of Finish.
					if(wizSettings.completedOnce)
					{
						Form menuItemForm = this.ActiveMdiChild;
						string menuItemName = menuItemForm.Name;
						restoreMenuImage(menuItemName);
						menuItemForm.Close();
						if(noErrorFlag)
							LaunchPane(Child.Finish);
						else
							this.LaunchLastPane(menuItemName);
					}
				}

				private void startToolStripMenuItem_Click(object sender, System.EventArgs e)
				{
					// Same pattern as the Finish handler, with Start as the target.
					if(wizSettings.completedOnce)
					{
						Form menuItemForm = this.ActiveMdiChild;
						string menuItemName = menuItemForm.Name;
						restoreMenuImage(menuItemName);
						menuItemForm.Close();	
						if(noErrorFlag)
							LaunchPane(Child.Start);
						else
							this.LaunchLastPane(menuItemName);
					}
				}

				private void webSyncToolStripMenuItem_Click(object sender, System.EventArgs e)
				{
					if(wizSettings.completedOnce)
					{
						Form menuItemForm = this.ActiveMdiChild;
						string menuItemName = menuItemForm.Name;
						restoreMenuImage(menuItemName);
						menuItemForm.Close();
						if(noErrorFlag)
							LaunchPane(Child.WebSync);
						else
							this.LaunchLastPane(menuItemName);
					}
				}

				private void correspondenceToolStripMenuItem_Click(object sender, System.EventArgs e)
				{
					// This item exists only when data sync is off, because otherwise the
					// constructor removed it from the menu.
					if(wizSettings.completedOnce)
					{
						Form menuItemForm = this.ActiveMdiChild;
						string menuItemName = menuItemForm.Name;
						restoreMenuImage(menuItemName);
						menuItemForm.Close();
						if(noErrorFlag)
							LaunchPane(Child.Corr);
						else
							this.LaunchLastPane(menuItemName);
					}
				}

				private void patientUploadToolStripMenuItem_Click(object sender, System.EventArgs e)
				{
					if(wizSettings.completedOnce)
					{
						Form menuItemForm = this.ActiveMdiChild;
						string menuItemName = menuItemForm.Name;
						restoreMenuImage(menuItemName);
						menuItemForm.Close();
						if(noErrorFlag)
							LaunchPane(Child.PatUp);
						else
							this.LaunchLastPane(menuItemName);
					}
				}

				private void patientFinancingToolStripMenuItem_Click(object sender, System.EventArgs e)
				{
					if(wizSettings.completedOnce)
					{
						Form menuItemForm = this.ActiveMdiChild;
						string menuItemName = menuItemForm.Name;
						restoreMenuImage(menuItemName);
						menuItemForm.Close();
						if(noErrorFlag)
							LaunchPane(Child.PatFin);
						else
							this.LaunchLastPane(menuItemName);
					}
				}

				private void questUploadtoolStripMenuItem1_Click(object sender, System.EventArgs e)
				{
					if(wizSettings.completedOnce)
					{
						Form menuItemForm = this.ActiveMdiChild;
						string menuItemName = menuItemForm.Name;
						restoreMenuImage(menuItemName);
						menuItemForm.Close();	
						if(noErrorFlag)
							LaunchPane(Child.QuestUp);
						else
							this.LaunchLastPane(menuItemName);
					}
				}

				private void referralUploadToolStripMenuItem_Click(object sender, System.EventArgs e)
				{
					if(wizSettings.completedOnce)
					{
						Form menuItemForm = this.ActiveMdiChild;
						string menuItemName = menuItemForm.Name;
						restoreMenuImage(menuItemName);
						menuItemForm.Close();	
						if(noErrorFlag)
							LaunchPane(Child.RefUp);
						else
							this.LaunchLastPane(menuItemName);
					}
				}

				private void insuranceEligibilityToolStripMenuItem_Click(object sender, System.EventArgs e)
				{
					// The item is hidden by the constructor, and LaunchPane has no case for
					// InsElig, so a jump taken with noErrorFlag true closes the active pane and
					// opens none.
					if(wizSettings.completedOnce)
					{
						Form menuItemForm = this.ActiveMdiChild;
						string menuItemName = menuItemForm.Name;
						restoreMenuImage(menuItemName);
						menuItemForm.Close();	
						if(noErrorFlag)
							LaunchPane(Child.InsElig);
						else
							this.LaunchLastPane(menuItemName);
					}
				}

				private void insuranceClaimTrackingToolStripMenuItem_Click(object sender, System.EventArgs e)
				{
					if(wizSettings.completedOnce)
					{
						Form menuItemForm = this.ActiveMdiChild;
						string menuItemName = menuItemForm.Name;
						restoreMenuImage(menuItemName);
						menuItemForm.Close();	
						if(noErrorFlag)
							LaunchPane(Child.InsTrack);
						else
							this.LaunchLastPane(menuItemName);
					}
				}

				/// <summary>
				/// Read by every menu click handler to choose between jumping to the clicked step
				/// and reopening the pane that was just closed.
				/// </summary>
				public bool noErrorFlag
				{
					get
					{
						return this.m_noErrorFlag;
					}
					set
					{
						this.m_noErrorFlag = value;
					}
				}

				/// <summary>
				/// Reopens the pane just closed, matched by its form Name. Only these six names are
				/// handled, so with noErrorFlag false and the Start, Correspondence, Patient
				/// Financing or Finish pane active, nothing is reopened.
				/// </summary>
				private void LaunchLastPane(string childName)
				{
					if(childName == "WebSyncPane")
						LaunchPane(Child.WebSync);
					else if(childName == "PatientUploadPane")
						LaunchPane(Child.PatUp);
					else if(childName == "PatQuestUploadPane")
						LaunchPane(Child.QuestUp);
					else if(childName == "ReferralUploadPane")
						LaunchPane(Child.RefUp);
					else if(childName == "InsEligibilityPane")
						LaunchPane(Child.InsElig);
					else if(childName == "InsClaimTrackingPane")
						LaunchPane(Child.InsTrack);
				}

				/// <summary>
				/// Turns a step's highlighted menu image back to its normal one, keyed by the
				/// closing pane's form Name, and an unmatched name changes nothing. Unlike Next and
				/// Back, it does not check availability first.
				/// </summary>
				private void restoreMenuImage(string childName)
				{
					if(childName == "StartPane")
						startToolStripMenuItem.BackgroundImage = Resources.start;
					else if(childName == "WebSyncPane")
						webSyncToolStripMenuItem.BackgroundImage = Resources.wizSync;
					else if(childName == "CorrespondencePane")
						correspondenceToolStripMenuItem.BackgroundImage = Resources.correspond;
					else if(childName == "PatientUploadPane")
						patientUploadToolStripMenuItem.BackgroundImage = Resources.patUpload;
					else if(childName == "PatQuestUploadPane")
						questUploadtoolStripMenuItem1.BackgroundImage = Resources.questionnaire;
					else if(childName == "PatientFinancePane")
						patientFinancingToolStripMenuItem.BackgroundImage = Resources.patFinance;
					else if(childName == "ReferralUploadPane")
						referralUploadToolStripMenuItem.BackgroundImage = Resources.refUpload;
					else if(childName == "InsEligibilityPane")
						insuranceEligibilityToolStripMenuItem.BackgroundImage = Resources.insElig;
					else if(childName == "InsClaimTrackingPane")
						insuranceClaimTrackingToolStripMenuItem.BackgroundImage = Resources.insClaim;
					else if(childName == "FinishPane")
						finishToolStripMenuItem.BackgroundImage = Resources.finish;
				}


		}
}

/*
 * Hosts the presenter window: a player control (guru) in the centre, with dockable Case
 * Presentation, Snapshots, Patient Education and Image panes. All the panes are fed from one
 * shared PlayerItemArray (ia). Startup runs through LaunchMainWindowWithTopic, which parses the
 * /ID, /CASEID and /PROCID arguments, creates the form, selects the patient and case, and then
 * either shows the form normally or switches it into a self-running show mode. Clicks on
 * case-outline items go to handlers that switch the chart engine when needed and hand an image,
 * movie, chart or web control to the player. In show mode each display also rebuilds a split
 * layout and restarts a 100 ms timer, which moves to the next item after 25 seconds or when a
 * video ends; it drives the player by indexing into its child controls and by reflection on its
 * private members. Temporary files live in a per-process working folder that DeleteTempFiles
 * removes.
 */
using System;
using System.IO;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win;
using System.Reflection;
using System.Threading;
using DradaVia.GuruG3;
using System.Xml;
using Rallato.Chart.Engine3D;
using System.Xml.Linq;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Rallato.Controls.Presenter
{
	/// <summary>
	/// This class will handle the main window of the presenter
	/// </summary>
	public class PresenterMainForm : System.Windows.Forms.Form, Rallato.SettingsEngine.ISettingEngineAware
	{
		#region constants
		/// <summary>
		/// Dock-pane key used by the designer setup and by every PaneFromKey lookup; it is also the
		/// Name given to the ImagePane control.
		/// </summary>
		private const string IMAGEPANE_KEY = "ImagePane";
		private const string m_ToolbarMgrKey = "PRESENT.0";
		private const string FORMPOSANDSIZE_KEY = "PRE";
		private const string FORMSTATE_KEY = "PRE_STATE";
		/// <summary>
		/// Number of position units the code treats as one second; the show-mode timer and seek-bar
		/// code divide by the same value written as a literal.
		/// </summary>
		private const int SECONDS_MULTIPLIER = 10000000;
		private const string TOPIC_LIST = "Topic List";
		/// <summary>
		/// Hundredths per second as GetTimeFromSeconds counts them; the timer code multiplies whole
		/// seconds by a literal 100 to match.
		/// </summary>
		private const int SECONDS_EQUALIZER = 100;
		private const int SECONDS_PER_MINUTE = 60;

		/// <summary>
		/// Backdrop colour for the show-mode split container, the separator label and the
		/// topic-list table.
		/// </summary>
		private static readonly Color BackgroundColor = ColorTranslator.FromHtml("#8C9FBA");
		/// <summary>
		/// Background of the volume control added to the player strip in show mode.
		/// </summary>
		private static readonly Color VolumeBackgroundColor = ColorTranslator.FromHtml("#7B90AF");
		/// <summary>
		/// Counts LaunchShowTimer ticks while a still item is on screen. RestartTimer resets it to
		/// 0, and the tick handler advances when it reaches TIME_FOR_TOPIC_CHANGING. Because it is
		/// static, its value persists across form instances in the process.
		/// </summary>
		private static int m_alarmCounter = 0;
		/// <summary>
		/// Ticks a non-video item stays on screen; with the 100 ms interval set in
		/// InitializeComponent, 250 ticks make 25 seconds.
		/// </summary>
		private const int TIME_FOR_TOPIC_CHANGING = 250;
		/// <summary>
		/// Set from the command line in LaunchMainWindowWithTopic before the form is built, because
		/// InitializeComponent passes it to the presentcontrol constructor and many handlers branch
		/// on it.
		/// </summary>
		private static bool m_isLaunchShowMode = false;
		/// <summary>
		/// Cached working-folder path, filled on the first read of WorkingFolder.
		/// </summary>
		private static string m_WorkingFolder = null;

		#endregion constants

		#region instance variables here
		private Img.Control.ImagePane ImagePane;
		/// <summary>
		/// Backing value for ImageCount, updated through ImageCountChanged.
		/// </summary>
		private int m_ImageCount;
		/// <summary>
		/// Window message id taken from the image service in ConnectImage and checked in WndProc.
		/// DisconnectImage resets it to 0, and SetChartingEngine treats a nonzero value as a live
		/// image connection.
		/// </summary>
		private int m_ImgRefreshMsg;
		/// <summary>
		/// Number of images currently selected in the image service; ImagesSelectedChanged keeps it
		/// and DisconnectImage zeroes it.
		/// </summary>
		private int m_ImagesSelected;
		/// <summary>
		/// Welcome page layout and text parsed from Welcome.xml; it stays null until AddWelcomPage
		/// parses the file, which WelcomePage_ItemClickedEvent checks.
		/// </summary>
		private WelcomePageInfo m_WPInfo;
		/// <summary>
		/// Play state in show mode: PlayButton_Click toggles it, RestartTimer sets it and
		/// PlayNextTopic clears it. The seek-bar release resumes the video only when it is true.
		/// </summary>
		private bool m_isPlaying;
		/// <summary>
		/// Ensures InitializeOtherControls attaches the panel event handlers once, even though that
		/// method runs again for each patient-select message.
		/// </summary>
		private bool m_otherControlsWired;
		
		///<summary>for the 3D control</summary>
		private Rallato.Shared.IChartEngine m_teeth3dControl;
		///<summary>Used for 2D</summary>
		private Rallato.Shared.IChartEngine m_chartingControl;
		///<summary>for the 2D control</summary>
		private Rallato.Chart.Engine2D.Rallato2DTeethControl m_teeth2dControl;

		/// <summary>
		/// Case-detail HTML view. It is shown in the player directly, or inside a split container
		/// in show mode.
		/// </summary>
		private Rallato.Controls.TxPresenter.PanelBControl webBrowser1;

		/// <summary>
		/// Current patient. The Patient setter manages its InfoChangedEvent subscription, and
		/// SelectPatient passes this field by ref to the selection dialog.
		/// </summary>
		private Rallato.POAssist.Patient m_selectedPatient;	
		/// <summary>
		/// Snapshots pane; it shares the ia array with the other panels and receives snapshots
		/// saved from the player.
		/// </summary>
		private Snapshots SnapshotsPanel;
		private System.Windows.Forms.Panel panel2;
		private WindowDockingArea windowDockingArea2;
		/// <summary>
		/// Flavor of the engine now held in m_chartingControl; SetChartingEngine does nothing when
		/// asked for the same flavor.
		/// </summary>
		private Rallato.Shared.EEngineFlavor m_chartingEngineMode;
		/// <summary>
		/// Patient-education topic list inside panel2; its double-click and remove events are wired
		/// in InitializeOtherControls.
		/// </summary>
		private patientedu patientedu3;
		/// <summary>
		/// Countdown label that is added to the player strip only in show mode; it stays null
		/// otherwise.
		/// </summary>
		private System.Windows.Forms.Label m_countdownTimerLabel;
		#endregion

		/// <summary>
		/// Win32 import of SetForegroundWindow.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
		private static extern bool SetForegroundWindow(IntPtr hWnd);

		#region Const/Dil.

		/// <summary>
		/// Launch in presentation mode. This will only work after Pelnero has
		/// put up its splash screen.
		/// </summary>
		public static bool IsLaunchShowMode
		{
			// Read by CheckForPrintPrompt_OnClosing so that window settings are not saved in show
			// mode.
			get
			{
				return m_isLaunchShowMode;
			}
		}

		#endregion Const/Dil.

		#region Get/Set

		public POAssist.Progress.TxCases.TxCase CurrentCase
		{
			// Reads through to the case outline control, so it reflects whatever case that control
			// holds; it returns null when the control is not available.
			get
			{
				if (GetCaseOutlineControl() != null)
				{
					return this.GetCaseOutlineControl().CurrentCase;
				}
				return null;
			}
		}


		/// <summary>
		/// Returns true when the folder already exists or was created. On failure it reports the
		/// error in a message box and returns false, so callers such as
		/// AddToCasePresentationOutline skip the item instead of throwing.
		/// </summary>
		public bool MakeFolder(string folder)
		{
			if ( ! Directory.Exists(folder))
			{
				try
				{
					Directory.CreateDirectory(folder);
				}
				catch (UnauthorizedAccessException)
				{
					System.Windows.Forms.MessageBox.Show(string.Format(Properties.Resources.CreateNotAuthorized, folder), 
						Properties.Resources.PelneroDentalSystems ,System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
					return  false;
				}
				catch (IOException e1)			// must appear before System.Exception
				{
					System.Windows.Forms.MessageBox.Show( e1.Message, Properties.Resources.PelneroDentalSystems 
						,System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
					return  false;
				}
				catch (System.Exception e2)		
				{
					System.Windows.Forms.MessageBox.Show(e2.Message, Properties.Resources.PelneroDentalSystems 
						,System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
					return  false;
				}
			}
			return  true;
		}

		/// <summary>
		/// Copies the whole PATED temp tree of the parent process, named by m_ParentProcId, into
		/// this process's WorkingFolder, so that files written by that process are available here.
		/// m_ParentProcId must be set first, as LaunchMainWindowWithTopic does. Nothing happens
		/// when the source folder does not exist.
		/// </summary>
		static void CopyFilesForPresentation()
		{
			// Same folder layout as WorkingFolder, but keyed by the parent id; for example, parent
			// 4120 gives <exe path>Show\Temp\4120_PATED\.
			string sourcePath = string.Format("{0}Show\\Temp\\{1}_PATED\\", Shared.Nondb.RegFuncs.GetPelneroExePath(), m_ParentProcId);
			if (Directory.Exists(sourcePath))
			{
				//Now Create all of the directories
				foreach (string dirPath in Directory.GetDirectories(sourcePath, "*",
					SearchOption.AllDirectories))
				{
					// Each subfolder path is mapped by replacing the source prefix with
					// WorkingFolder, which ends in a backslash just like sourcePath, so the
					// relative structure is kept.
					Directory.CreateDirectory(dirPath.Replace(sourcePath, WorkingFolder));
				}

				//Copy all the files & Replaces any files with the same name
				foreach (string newPath in Directory.GetFiles(sourcePath, "*.*",
					SearchOption.AllDirectories))
				{
					// Passing true overwrites files already in the destination.
					System.IO.File.Copy(newPath, newPath.Replace(sourcePath, WorkingFolder), true);
				}
			}
		}

		/// <summary>
		/// Current process id, read once and cached; 0 means it has not been read yet.
		/// </summary>
		private static long ProcId
		{
			get
			{
				if (m_ProcId == 0)  
				{
					m_ProcId = System.Diagnostics.Process.GetCurrentProcess().Id;
				}
				return m_ProcId;
			}
		}


		/// <summary>
		/// Evaluated when the form is constructed, so the WorkingFolder directory is created at
		/// that point if it does not exist yet. PopulateItemArray uses this as the folder of
		/// snapshot items.
		/// </summary>
		private readonly string SnapshotFolder = string.Format("{0}\\Snapshots", WorkingFolder);
		/// <summary>
		/// Parent presenter's process id from /PROCID; it stays 0 until show mode reads it.
		/// </summary>
		private static long m_ParentProcId = 0;
		private static long m_ProcId = 0;
		/// <summary>
		/// Gate for PlayVideo. OnVideoCompleted clears it so a pending seek-bar callback does not
		/// restart a finished video; DisplayMovieInGuru and the seek-bar callback set it again.
		/// </summary>
		private static bool m_startVideo = true;

		/// <summary>
		/// The temporary working folder of this process.
		/// </summary>
		public static string WorkingFolder
		{
			// Builds <exe path>Show\Temp\<process id>_PATED\ on first use and creates the
			// directory. The path is cached before creation, so after an access or I/O failure
			// this call returns an empty string, but later calls return the cached path without
			// trying again. Other errors are only logged to the console, and the path is still
			// returned.
			get
			{
				if (m_WorkingFolder==null)
				{
					m_WorkingFolder = string.Format("{0}Show\\Temp\\{1}_PATED\\", Shared.Nondb.RegFuncs.GetPelneroExePath(), ProcId.ToString());
					if ( ! Directory.Exists(m_WorkingFolder))
					{
						try
						{
							Directory.CreateDirectory(m_WorkingFolder);
						}
						catch (System.UnauthorizedAccessException e)
						{
							System.Windows.Forms.MessageBox.Show(string.Format(Properties.Resources.CreateNotAuthorized,m_WorkingFolder) , Properties.Resources.PelneroDentalSystems 
								, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							Console.WriteLine("Error" + e.Message);
							return string.Empty;
						}
						catch (System.IO.IOException e)
						{
							Console.WriteLine("Error" + e.Message);
							System.Windows.Forms.MessageBox.Show(e.Message,Properties.Resources.PelneroDentalSystems
								,MessageBoxButtons.OK, MessageBoxIcon.Error);
							return  string.Empty;
						}
						catch
						{
							Console.WriteLine("Error in Flash Presenter folder");
						}
					}
				}
				return m_WorkingFolder;
			}
		}


		/// <summary>
		/// Removes this process's .txp case-detail files first, then deletes the working folder
		/// recursively. Only the folder delete is inside the try here; its failures go to the
		/// console rather than being thrown.
		/// </summary>
		public static void DeleteTempFiles()
		{

			DelCaseDetailTempFiles();
			try
			{
				DirectoryInfo WorkingDirectory = new DirectoryInfo(WorkingFolder);
				WorkingDirectory.Delete(true);
			}
			catch (Exception e)
			{
				Console.WriteLine("Error deleting temporary files " + e.Message);
			}
		}

		/// <summary>
		/// Delete the temporary .txp files which were created 
		/// for the case details
		/// </summary>
		public static void DelCaseDetailTempFiles()
		{
			 
			
			DirectoryInfo directory = new DirectoryInfo(Shared.Nondb.RegFuncs.GetPelneroExePath());
			// GetFiles already filters by extension. A file is deleted when its name starts with
			// this process id; for example, id 812 targets 812case.txp. Only IOException is caught
			// for each file.
			foreach (FileInfo file in directory.GetFiles("*.txp"))
			{
				if(file.Name.StartsWith(ProcId.ToString()) && file.Name.EndsWith(".txp"))
				{
					try
					{
						file.Delete();
					}
					catch (IOException e)
					{
						Console.WriteLine("Error deleting temporary files " + e.Message);
					}
				}
			}
		}

		/// <summary>
		/// The selected patient.
		/// </summary>
		public POAssist.Patient Patient
		{
			get
			{
				return m_selectedPatient;
			}
			// A null value unsubscribes from the held patient and clears it. A first non-null
			// patient gets the InfoChangedEvent subscription, while replacing an existing patient
			// only swaps the object. In both non-null cases, a PatientId of 0 is treated as no
			// patient (ClearPatient); otherwise NewPatient or ChangePatient hands the patient on
			// and retitles the window.
			set
			{
				
				// This branch expects a patient to be held already, since the handler is removed
				// from m_selectedPatient before it is replaced.
				if(value == null)
				{
					m_selectedPatient.InfoChangedEvent -=new POAssist.InfoChanged(OnPatientInfoChanged);
					m_selectedPatient = value;
					ClearPatient();
				}
				else
				{
					if(m_selectedPatient == null)
					{
						value.InfoChangedEvent +=new POAssist.InfoChanged(OnPatientInfoChanged);
						m_selectedPatient = value;
						if(m_selectedPatient.PatientId == 0)
						{
							ClearPatient();
						}
						else
						{
							NewPatient();
						}
						
					}
					else
					{
						m_selectedPatient = value;
						if(m_selectedPatient.PatientId == 0) 
						{
							ClearPatient();
						}
						else
						{
							ChangePatient();						
						}
					}
				}
			}
		}
		#endregion

		#region Event handlers
		/// <summary>
		/// This event fires if the patient info changes.  We use this so we can update our
		/// patient information, if it should happen to change.
		/// </summary>
		/// <param name="changedObject"></param>
		/// <param name="e"></param>
		private void OnPatientInfoChanged(object changedObject, POAssist.POAEventArgs e)
		{
			// Takes the sender as the new patient object for the three handled reasons; any other
			// reason is ignored.
			switch(e.Reason)
			{
				case POAssist.EInfoChangedReason.patientDeleted:
					m_selectedPatient = (POAssist.Patient)changedObject;
					ClearPatient();
					break;
  
				case POAssist.EInfoChangedReason.newPatient:
				{
					m_selectedPatient = (POAssist.Patient)changedObject;
					NewPatient();
					break;
				}

				case POAssist.EInfoChangedReason.changePatient:
					m_selectedPatient = (POAssist.Patient)changedObject;
					ChangePatient();
					break;
			}
		}

		/// <summary>
		/// This function handles the patient information if the patient was cleared
		/// </summary>
		private void ClearPatient()
		{
		}

		/// <summary>
		/// This function handles the patient information if the patient changed
		/// </summary>
		private void ChangePatient()
		{
			// A changed patient is handled exactly like a new one.
			NewPatient();
		}

		/// <summary>
		/// This function handles the patient information if the patient is a new patient
		/// </summary>
		private void NewPatient()
		{
			// The title is rebuilt after the hand-off; GetTitleString reads the name from the case
			// outline control.
			this.presentcontrol1.CasePresentationControl.Patient = m_selectedPatient;
			this.Text = this.GetTitleString();
		}
		#endregion

		#region Const/Dil.

		/// <summary>
		/// The single PlayerItemArray shared by the case outline, patient education, case
		/// presentation and snapshots panels, assigned in InitializeOtherControls or
		/// SetPatientIdAndCaseIdInAllPanels. Items are added here, and navigation looks up item
		/// positions in it.
		/// </summary>
		private PlayerItemArray ia = new PlayerItemArray();

		/// <summary>
		/// Builds the designer layout, keeps the player hidden until InitializeOtherControls shows
		/// it, routes the player's next, previous and snapshot events, and applies saved startup
		/// settings. Any failure is reported in a message box and swallowed, so the form can exist
		/// only partly initialised.
		/// </summary>
		public PresenterMainForm()
		{
			try
			{
				InitializeComponent();
				this.guru.Hide();
				guru.NextClicked += new EventHandler(nextButton_Click);
				guru.PreviousClicked += new EventHandler(prevButton_Click);
				guru.SnapshotSaved += new GuruG3.SaveSnapshotHandler(this.guru_SnapshotSaved);
				// Navigation starts enabled here, overriding the disabled state set in
				// InitializeComponent; EnableGuruButtons later narrows it for each item.
				guru.PreviousEnabled = true;
				guru.NextEnabled = true;
				guru.SnapshotEnabled = false;
				// Restores startup settings stored under the PRESENTER key; GetSaveSettings
				// defines what is saved.
				SettingsEngine.SettingsEngine.ApplySettingFile(this,"PRESENTER", Rallato.SettingsEngine.ESettingFileType.Startup,string.Empty);
				this.presentcontrol1.MainForm = this;
			}
			catch
			{
				System.Windows.Forms.MessageBox.Show("Error in Presenter", Properties.Resources.PelneroDentalSystems, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Hands each snapshot taken in the player to the snapshots pane.
		/// </summary>
		private void guru_SnapshotSaved(object sender, SaveSnapshotEventArgs args)
		{
			SnapshotsPanel.SaveGuruImages(args);
		}

		#endregion  Const/Dil.

		#region Methods

		/// <summary>
		/// Gets the case outline control.
		/// </summary>
		/// <returns></returns>
		public CaseOutlineControl GetCaseOutlineControl()
		{
			// Most members reach the case outline through this path, so presentcontrol1 and its
			// CasePresentationControl must exist.
			return this.presentcontrol1.CasePresentationControl.CaseOutlineControl;
		}



		/// <summary>
		/// Initializes the other instance variables
		/// </summary>
		public void InitializeOtherControls()
		{
	
			// OpenImage starts the image service lazily if imaging is installed; ShowImageItems
			// then shows or hides the Image pane to match.
			OpenImage();
			ShowImageItems();
			if (!m_otherControlsWired)
			{
			m_otherControlsWired = true;
			this.patientedu3.ItemDoubleClickedEvent += new ItemDoubleClicked(this.patientedu1_ItemDoubleClickedEvent);
			this.patientedu3.removeItemEvent += new RemoveItem(this.patientEducationTopicDeleted);

			this.GetCaseOutlineControl().pictureChartViewClickedEvent +=new PictureChartViewClicked(this.patientChart_ItemClickedEvent);
			this.GetCaseOutlineControl().pictureChartArchViewClickedEvent +=new PictureChartArchViewClicked(this.patientChartArchView_ItemClickedEvent);
			this.GetCaseOutlineControl().pictureChartMouthViewClickedEvent +=new PictureChartMouthViewClicked(this.pictureChartMouthViewClickedEvent);
			this.presentcontrol1.CasePresentationControl.SelectPatientClickedEvent +=new SelectPatientClicked(this.SelectPatientClickedEvent);
			this.GetCaseOutlineControl().CaseDetailsClickedEvent +=new CaseDetailsClicked(this.CaseDetailsClickedEvent);
			this.GetCaseOutlineControl().PatEducationClickedEvent +=new CasePresenterPatEducationClicked(this.CasePresenterPatEducation_ClickEvent);
			this.GetCaseOutlineControl().PatSnapShotClickedEvent +=new CasePresenterSnapShotClicked(this.CasePresenterSnapShot_ClickEvent);
			this.GetCaseOutlineControl().PatImageClickedEvent +=new CasePresenterImageClicked(this.CasePresenterImage_ClickEvent);
			this.GetCaseOutlineControl().removeItemEvent +=new RemoveItem(this.patientEducationTopicDeleted);
			this.GetCaseOutlineControl().InsBenefitesClickedEvent += new CasePresenterInsBenefitsClicked(InsBenefites_ClickEvent);
			this.GetCaseOutlineControl().InformedConsentFormClickedEvent += new InformedConsentFormClicked(InformedConsentForm_ClickedEvent);
			this.GetCaseOutlineControl().WelcomePageClickedEvent += new WelcomePageClicked(WelcomePage_ItemClickedEvent); // BUG #66167
			this.GetCaseOutlineControl().EnableGuruButtons += new Action( EnableGuruButtons );
			}

			// For a real patient, the panels load their items from the saved presenter items;
			// otherwise all four panels share the form's ia array.
			if (this.Patient != null && this.Patient.PatientId != 0)
			{
				GetCaseOutlineControl().ReadFromTxPresenterItems();
			}
			else
			{
				this.GetCaseOutlineControl().PlayerItems = ia;
				this.patientedu3.PlayerItems = ia;
				this.presentcontrol1.CasePresentationControl.PlayerItems = ia;
				this.SnapshotsPanel.PlayerItems = ia;
			}

			// Clears the active outline group so nothing is displayed before the player is shown
			// maximised.
			ShowEmptyWindow();
			guru.Show();
			BringToFront();
			WindowState = FormWindowState.Maximized;
		}

		/// <summary>
		/// Passes true as the second argument, as CaseDetailsClickedEvent does, with a
		/// caller-chosen XML path.
		/// </summary>
		public void CreateCaseDetailHTML( POAssist.Progress.TxCases.TxCase currentCase, string xmlFilePath )
		{
			webBrowser1.CreateCaseDetailHTML( currentCase, true, xmlFilePath );
		}

		#endregion Methods

		#region Windows processors
		/// <summary>
		/// Handles three registered messages before default processing: the image service's refresh
		/// message, the select-patient message (LParam carries the patient id, WParam the case id)
		/// and the close-modules message. base.WndProc runs for every message, whether handled or
		/// not.
		/// </summary>
		protected override void WndProc(ref Message msg)
		{
			// m_ImgRefreshMsg is 0 until ConnectImage sets it.
			if (msg.Msg == m_ImgRefreshMsg) 
			{
				if (Img.Image.RallatoImage.Service.ImageIsInitialized) 
				{
					Img.Image.RallatoImage.Service.RefreshImages(msg.WParam, msg.LParam);
				}
			}
			else if(msg.Msg == Shared.StartupInfo.StartupInfo.SelectPatRegisteredMsgId)
			{
				int patientID = msg.LParam.ToInt32();
				int caseID = msg.WParam.ToInt32();
				if (patientID != 0)
				{
					this.SetPatientIdAndCaseIdInAllPanels(patientID, caseID);
				}
				// Same sequence as at startup: share ia and load the patient, initialise the
				// panels, then pick the case. A caseID of 0 or less clears the current case.
				this.InitializeOtherControls();
				if (patientID != 0)
				{
					Patient.Select(patientID);
				}
				
				if (this.Patient != null && this.Patient.PatientId != 0) 
				{
					this.Text = GetTitleString();
					if (caseID > 0)
					{
						this.presentcontrol1.CasePresentationControl.CurrentCase = this.Patient.Progress.TreatmentCases.GetCase(caseID);
						this.presentcontrol1.CasePresentationControl.AddItemsToCaseDetailSelectionBox(true);
					}
					else
					{
						//have to clear current case
						this.presentcontrol1.CasePresentationControl.CurrentCase = null;
						this.presentcontrol1.CasePresentationControl.AddItemsToCaseDetailSelectionBox(true);
					}
				}
			}
			else if (msg.Msg == Shared.StartupInfo.StartupInfo.RallatoCloseModulesRegisteredMsgId)
			{
				// BUG #23426: attachment has modal form up so shut down
				if (Shared.StartupInfo.StartupInfo.DoesFormHaveModalFormUp(this))
				{
					Close();
				}
			}
			base.WndProc(ref msg);
		}
		#endregion 

		#region Initialization Stuff

		private void InitializeSnapshots()
		{
			
		}

		/// <summary>
		/// Live list from the snapshots pane; the closing handler reads Picture from each entry for
		/// the printed report.
		/// </summary>
		public ArrayList SnapshotList
		{
			get
			{
				return this.SnapshotsPanel.SnapshotsList;
			}
		}

		#endregion Initalization stuff

		#region Image stuff
		public void InitializeImagePane()
		{
			this.ImagePane.Init();
		}

		/// <summary>
		/// ConnectImage attaches this same handler, so calling this after ConnectImage adds a
		/// second subscription.
		/// </summary>
		public void AddEventToImagePane()
		{
			this.ImagePane.AddToCasePresentationOutline += new Img.Control.ImagePane.AddToCasePresentationOutlineHandler(this.AddToCasePresentationOutline);
		}
	
		/// <summary>
		/// Reading this property has the same side effects as calling OpenImage.
		/// </summary>
		private bool CanDoImaging 
		{
			get 
			{
				return OpenImage();
			}
		}

		/// <summary>
		/// Enables the add-to-outline button only while at least one image is selected.
		/// </summary>
		public void ImagesSelectedChanged(object o, int imagesSelected)
		{
			m_ImagesSelected = imagesSelected;
			ImagePane.EnableAddToCasePresentationOutlineButton = (imagesSelected > 0);
		}

		private int ImageCount
		{
			get 
			{
				return m_ImageCount;
			}
			set 
			{
				m_ImageCount = value;
			}
		}
		public void ImageCountChanged(object o, int imageCount)
		{
			this.ImageCount = imageCount;
		}
		/// <summary>
		/// determines whether or not the imagepane is hidden
		/// </summary>
		public bool ImagePaneHidden
		{
			// A pane that cannot be found by key counts as hidden.
			get
			{
				DockablePaneBase imagePane = this.ultraDockManager1.PaneFromKey(IMAGEPANE_KEY);
				return imagePane == null || imagePane.Closed;
			}
		}
		/// <summary>
		/// Allow the user to access the pelnero image module
		/// </summary>
		public bool OpenImage()
		{
			
			if(GetCaseOutlineControl().ImageIsInstalled)
			{
				if (Img.Image.RallatoImage.Service.ImageIsUninitialized)
				{
					this.ImagePane.Init();
					ConnectImage();
				}
			
				return GetCaseOutlineControl().ImageIsInitialized;
			}
			return false;
		}

		/// <summary>
		/// Connect the image service to the chart
		/// </summary>
		private void ConnectImage()
		{
			if(GetCaseOutlineControl().ImageIsInitialized)
			{
				m_ImgRefreshMsg = Img.Image.RallatoImage.Service.ImgRefreshMsg;
				Img.Image.RallatoImage.Service.Patient = m_selectedPatient;
				Img.Image.RallatoImage.Service.Chart = m_chartingControl;
				Img.Image.RallatoImage.Service.ImagesSelectedChanged += new Img.Image.RallatoImage.ImagesSelectedChangedHandler(ImagesSelectedChanged);
				this.ImagePane.AddToCasePresentationOutline += new Img.Control.ImagePane.AddToCasePresentationOutlineHandler(AddToCasePresentationOutline);
			}
		}

		/// <summary>
		/// Make sure the imaging pane is visible
		/// </summary>
		private void ShowImageItems()
		{
			if(GetCaseOutlineControl().ImageIsInstalled)
			{
				if(!ImagePane.ImageInstalledWhenSaved && this.ImagePaneHidden)
				{
					UnhideImagePane();
					UnpinImagePane();
				}
				ImagePane.ShowAddToCasePresentationOutlineButton = true;
			}
			else
			{
				if(!ImagePaneHidden)
				{
					HideImagePane();
				}
			}
		}
		/// <summary>
		/// Make the hidden image pane visible
		/// </summary>
		private void ShowImagePane()
		{
			UnhideImagePane();
		}
		/// <summary>
		/// Hide the image pane
		/// </summary>
		private void HideImagePane()
		{
			// PaneFromKey returns null when no pane has the key; each pane helper then does
			// nothing.
			DockablePaneBase imagePane = this.ultraDockManager1.PaneFromKey(IMAGEPANE_KEY);
			if (imagePane != null) 
			{
				imagePane.Close();
			}
		}
		/// <summary>
		/// Pin up the image pane
		/// </summary>
		private void PinImagePane()
		{
			DockablePaneBase imagePane = this.ultraDockManager1.PaneFromKey(IMAGEPANE_KEY);
			if (imagePane != null) 
			{
				imagePane.Pin();
			}
		}
		/// <summary>
		/// Unhide the image pane
		/// </summary>
		private void UnhideImagePane()
		{
			DockablePaneBase imagePane = this.ultraDockManager1.PaneFromKey(IMAGEPANE_KEY);
			if (imagePane != null) 
			{
				imagePane.Closed = false;
			}
		}
		/// <summary>
		/// Unpin the image pane
		/// </summary>
		private void UnpinImagePane()
		{
			DockablePaneBase imagePane = this.ultraDockManager1.PaneFromKey(IMAGEPANE_KEY);
			if (imagePane != null) 
			{
				imagePane.Unpin();
			}
		}
		/// <summary>
		/// Disconnect the image service from the chart
		/// </summary>
		private void DisconnectImage()
		{		
			if(GetCaseOutlineControl().ImageIsInitialized)
			{
				Img.Image.RallatoImage.Service.ImagesSelectedChanged -= new Img.Image.RallatoImage.ImagesSelectedChangedHandler(ImagesSelectedChanged);
				this.ImagePane.AddToCasePresentationOutline -= new Img.Control.ImagePane.AddToCasePresentationOutlineHandler(AddToCasePresentationOutline);
				m_ImgRefreshMsg = 0;
				m_ImagesSelected = 0;
				Img.Image.RallatoImage.Service.Patient = null;
				Img.Image.RallatoImage.Service.Chart = null;
			}
		}
		/// <summary>
		/// Some other plugin can prowl around then ask to have the toolbar put up
		/// </summary>
		public void ShowImageToolbar()
		{
			if (ImagePane != null) 
			{
				ImagePane.ShowToolbar();
			}
		}
		/// <summary>
		/// Close the imaging pane
		/// </summary>
		private void CloseImage() 
		{
			// Disconnects the image service only when imaging is installed.
			if(GetCaseOutlineControl().ImageIsInstalled)
			{
				DisconnectImage();
			}
		}
		#endregion

		#region Event handlers
		/// <summary>
		/// Turns images from the image pane or the case outline into player items appended to ia,
		/// copying each still image as a JPEG into the working folder's Images subfolder.
		/// </summary>
		public void AddToCasePresentationOutline(object o, ArrayList imageList, bool fromCaseOutline)
		{
			foreach (Img.Image.RallatoImage.ImageInfo iInfo in imageList)
			{
				Img.Image.RallatoImage.ImageType imgType = iInfo.Type;

				switch (imgType)
				{
					// Movies only get a Movies folder under the working folder; no player item is
					// added for them.
					case Img.Image.RallatoImage.ImageType.MOVIES:
						MakeFolder(WorkingFolder + "\\Movies");
						break;
					default:
					{
						// WorkingFolder ends in a backslash, so this gives ...\<id>_PATED\Images.
						string imagesPath = WorkingFolder + "Images";
						if (MakeFolder(imagesPath))
						{
							string imageDirName, imagePathName;
							DateTime dt = (iInfo.DateTime).ToLocalTime();
							// The file name is the image's local capture time in yyyy-MM-dd
							// HH-mm-ss form plus .jpg. Two images from the same second map to the
							// same file, and the later one reuses the JPEG already there.
							imageDirName = dt.ToString("yyyy'-'MM'-'dd' 'HH'-'mm'-'ss") + ".jpg";
							dt = (iInfo.DateTime).ToLocalTime();
							string description = dt.ToString("yyyy'-'MM'-'dd' 'HH'-'mm'-'ss"); 
							string imagePath = iInfo.Filepath;
							imagePathName = imagesPath + "\\" + imageDirName;
							bool imageCreated = false;
							// An existing file is reused; otherwise the image service writes a
							// JPEG copy for the current patient, which requires Patient to be set.
							if (File.Exists(imagePathName))
							{
								imageCreated = true;
							}
							else if (Img.Image.RallatoImage.Service.MakeJPEGCopyOfImage(
								Patient.PatientId, iInfo.Id, imagePathName))
							{
								imageCreated = true;
							}
							// don't create bogus entries
							if (!imageCreated)
							{
								// This break leaves the switch, not the loop, so a failed image is
								// skipped and the remaining images are still processed.
								break;
							}
							PlayerItem img = new PlayerItem();
							img.PlayerItemType = EPlayerItemType.Image;
							img.Folder = imagesPath;
							img.File = imageDirName;
							img.Description = description;
							// New items go at the end: the visible position equals the count
							// before adding, so 3 existing items give position 3.
							img.VisiblePosition = (ia != null ? ia.Count : 0);  
							img.TopicID = iInfo.Id;
							if(fromCaseOutline)
							{
								img.PlayerItemOrigin = EPlayerItemOrigin.CaseOutline;
							}
							else
							{
								img.PlayerItemOrigin = EPlayerItemOrigin.Image;
							}
							img.ImageIndex = (int) EPlayerItemImageIndex.Image;							
							ia.Add(img);
							break;
						}
						break;
					}
				}
			}
		}

		#endregion

		#region Main

		/// <summary>
		/// Entry point used without a preselected topic.
		/// </summary>
		[STAThread]
		public static void LaunchMainWindow(string[] args)
		{
			LaunchMainWindowWithTopic(args, false, null);
		}

		/// <summary>
		/// Full startup path. It warns on 32-bit systems, reads the show-mode flag and the patient
		/// and case ids, and creates the form through the splash launcher. It then selects the
		/// patient and case and applies show-mode changes. Finally it either runs the form's
		/// message loop or shows the form modeless with a topic opened.
		/// </summary>
		public static void LaunchMainWindowWithTopic(string[] args, bool topic, pe_args info)
		{
			if(!Environment.Is64BitOperatingSystem)
			{
				var msgStr = "Pelnero has detected that you are using a 32 bit operating system.\r\n\r\n" + 
					"The Pelnero Presenter has a known compatibility issue with 32 bit operating\r\n" + 
					"systems and you may encounter problems playing videos.";												
				RallatoNeverShowAgainMessageBox.Show("Hide32BitPresNotify", msgStr, "Pelnero Presenter", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}

			// Must be set before LaunchForm constructs the form, since InitializeComponent passes
			// it to presentcontrol.
			m_isLaunchShowMode = isLaunchShowMode(args);

			var mainFormErrorLog = new TcDiagnostics.GenericErrorLog("Presenter", false);
			// Application-wide filter; see FlashMessageFilter.
			System.Windows.Forms.Application.AddMessageFilter(new FlashMessageFilter());
			try
			{
				// /ID and /CASEID are read in separate passes; a value that is absent or cannot be
				// parsed gives 0.
				int patientID = ProcessCommandLine(args, true);
				int caseId = ProcessCommandLine(args, false);

				PresenterMainForm mainForm = null;
				if (m_isLaunchShowMode)
				{
					mainForm = (PresenterMainForm)Splash.Startup.LaunchForm(Common.EPelneroModule.PresenterShowMode,
						Common.Security.EPermission.TreatmentPlansOpen, typeof(PresenterMainForm), args, false);
					// Only in show mode: the parent process id selects the folder that
					// CopyFilesForPresentation copies into this process's working folder, which
					// already exists once the form is built.
					m_ParentProcId = GetParentProcId(args);
					CopyFilesForPresentation();
				}
				else
				{
					mainForm = (PresenterMainForm)Splash.Startup.LaunchForm(Common.EPelneroModule.Presenter,
						Common.Security.EPermission.TreatmentPlansOpen, typeof(PresenterMainForm), args, false);
				}
				if(mainForm!=null)
				{
					// The panels get the shared item array and the patient before
					// InitializeOtherControls, which then loads saved items for a nonzero patient.
					if (patientID != 0)
					{
						mainForm.SetPatientIdAndCaseIdInAllPanels(patientID, caseId);
					}
			
					mainForm.InitializeOtherControls();
				
					if (patientID != 0)
					{
						mainForm.Patient.Select(patientID);
					}

					if (mainForm.Patient != null && mainForm.Patient.PatientId != 0) 
					{
						// An explicit case id must still resolve to a case; otherwise the launch
						// stops with a message.
						if (caseId > 0)
						{
							mainForm.presentcontrol1.CasePresentationControl.CurrentCase = 
								mainForm.Patient.Progress.TreatmentCases.GetCase(caseId);
							if(mainForm.presentcontrol1.CasePresentationControl.CurrentCase != null)
							{
								mainForm.presentcontrol1.CasePresentationControl.AddItemsToCaseDetailSelectionBox(!m_isLaunchShowMode);
							}
							else
							{
								MessageBox.Show("Show can't be launched,\nbecause the Treatment Case was deleted.", "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
								return;
							}
						}
						else
						{ 
							if ((mainForm.Patient != null) && (mainForm.Patient.PatientId > 0) )
							{	
								POAssist.Progress.TxCases.TreatmentCases cases = mainForm.Patient.Progress.TreatmentCases;
								if(cases != null && cases.AllCases.Count > 0)
								{	
									// There is no break, so if several cases are flagged as
									// default, the last one in AllCases wins; with none flagged,
									// the current case is left unchanged.
									foreach(POAssist.Progress.TxCases.TxCase txCase in cases.AllCases)
									{
										if(txCase.IsDefaultCase)
											mainForm.presentcontrol1.CasePresentationControl.CurrentCase = txCase;
									}
								}
								else
								{
									// Show mode cannot run without a case, so the form is disposed
									// and the launch ends; the normal presenter continues with no
									// case.
									if(m_isLaunchShowMode)
									{
										MessageBox.Show("Show can't be launched,\nbecause no Treatment Case was created.", "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
										mainForm.Dispose();
										return;
									}
								}
							}
							//have to clear current case
							mainForm.presentcontrol1.CasePresentationControl.AddItemsToCaseDetailSelectionBox(!m_isLaunchShowMode);							
						}
						mainForm.Text = mainForm.GetTitleString();
					}

					if (m_isLaunchShowMode)
					{
						// Rebuilds the player and the item list for the self-running show; see
						// SetLaunchShowMode.
						mainForm.SetLaunchShowMode();
					}

					// With a topic, the form is shown modeless and the topic is opened as if
					// double-clicked, leaving the caller's message loop in charge. Otherwise
					// Application.Run blocks until the form closes.
					if (topic && info != null)
					{
						mainForm.Show();
						mainForm.patientedu3.ExecuteItemDoubleClickEvent(info);
					}
					else
						Application.Run(mainForm);	
				}
			}
			catch (Exception e)
			{
				// Errors are shown, then recorded with the message, spaces removed, as the event
				// name.
				System.Windows.Forms.MessageBox.Show(e.Message, "Pelnero Dental Systems", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				Common.Tracker.Tracker.TrackEvent("Err_" + e.Message.Replace(" ", string.Empty), e.StackTrace);
			}
			if (mainFormErrorLog != null) mainFormErrorLog.Dispose();
		}

		/// <summary>
		/// The order of these steps matters. The scrub bar's maximum is read before any
		/// DisableScrubBar call sets it to 0, so EnableScrubBar can restore it later. The player
		/// strip is rearranged by child index (see GuruMainControls) before the new labels, volume
		/// control and handlers are added. The content area is wrapped in the split container with
		/// the topic list last.
		/// </summary>
		private void SetLaunchShowMode()
		{
			ultraDockManager1.PinAll();
			SubscribeToCompletedEvent();
			SetMinSize();
			// The shared array is emptied and refilled from show.xml, with the welcome page first
			// when it is enabled.
			ia.Clear();
			PopulateItemArray();

			guru.Controls[0].Controls[0].Visible = false; // Fix the window title bar
			m_seekBarValue = GetMaxValueOfScrubBar();

			MakeUnusedControlsInvisible();
			ChangeSeekBarPosition();

			AddCountdownTimerLabel();
			AddVolumeControl();
			ClosePanes();

			AddLabelSeparator();
			presentcontrol1.CasePresentationControl.UltraBarVisible = false;
			DisableDrawing();
			AddPlayClickEvent();
			AddSeekBarClickEvent();	
			AddControlToSplitContainer(GetFirstChildOfGuruContentPresenter(), presentcontrol1, GetGuruContentPresenterControl());
		}			

		/// <summary>
		/// Attaches the private Completed method to the player library's VideoPlayer Completed
		/// event by reflection. Both are looked up by name, so renaming Completed or changing its
		/// signature breaks this at run time.
		/// </summary>
		private void SubscribeToCompletedEvent()
		{
			var videoPanel = GetVideoControl();
			MethodInfo eventMethod = GetType().GetMethod("Completed", BindingFlags.Instance | BindingFlags.NonPublic);
			var eventInfo = typeof (GuruG3). Assembly.GetType("DradaVia.MedVisor.VideoPlayer").GetEvent("Completed");
			var delegatedEvent = Delegate.CreateDelegate(eventInfo.EventHandlerType, this, eventMethod);
			eventInfo.AddEventHandler(videoPanel, delegatedEvent);
		}

		/// <summary>
		/// Matches by local name at any depth, ignoring namespaces. SingleOrDefault throws when the
		/// name occurs more than once, and an absent element throws on .Value, so every requested
		/// field must appear exactly once.
		/// </summary>
		private string GetElementByName(XDocument xmlDoc, string field)
		{
			var elementValue = xmlDoc.Descendants()								
								.SingleOrDefault(p => p.Name.LocalName == field).Value.ToString();
			return elementValue;
		}

		/// <summary>
		/// Eight fields in this fixed order, each followed by a newline.
		/// </summary>
		private string GetWelcomPageText(XDocument xmlDoc)
		{
			return	string.Empty + 
					GetElementByName(xmlDoc,"practiceName") + Environment.NewLine +
					GetElementByName(xmlDoc,"addressLine1") + Environment.NewLine +
					GetElementByName(xmlDoc,"addressLine2") + Environment.NewLine +
					GetElementByName(xmlDoc,"other2") + Environment.NewLine +
					GetElementByName(xmlDoc,"addressLine3") + Environment.NewLine +
					GetElementByName(xmlDoc,"phone") + Environment.NewLine +
					GetElementByName(xmlDoc,"websiteAddress") + Environment.NewLine +
					GetElementByName(xmlDoc,"other1") + Environment.NewLine;
		}

		/// <summary>
		/// Spaces are removed from the location strings before Enum.Parse, so "Upper Left" becomes
		/// UpperLeft. The parse is case-sensitive and throws on unknown names.
		/// </summary>
		private void ParseWelcomePageInfo(XDocument xmlDoc)
		{
			m_WPInfo = new WelcomePageInfo();
			m_WPInfo.m_ImgPath = GetElementByName(xmlDoc,"image");
			string strEnumValueValue = GetElementByName(xmlDoc,"imageLocation").Replace(" ", string.Empty);
			m_WPInfo.ImageLoc = (WelcomePageInfo.ImageLocation) Enum.Parse(
				typeof(WelcomePageInfo.ImageLocation), strEnumValueValue);
			strEnumValueValue = GetElementByName(xmlDoc,"textLocation").Replace(" ",string.Empty);
			m_WPInfo.TextLoc = (WelcomePageInfo.TextLocation) Enum.Parse(
				typeof(WelcomePageInfo.TextLocation), strEnumValueValue);
			m_WPInfo.m_WelcomPageText = GetWelcomPageText(xmlDoc);
		}

		/// <summary>
		/// For each anchor the image keeps its own size in a dimension where it fits inside
		/// baseRect. Where it does not fit, that dimension takes the base size and base X or Y, so
		/// an oversized image is squeezed into the area. Example, Center with base (0,50,1024,718)
		/// and a 400x300 image: x=(1024-400)/2=312, y=(718-300)/2=209, size 400x300. Centred and
		/// right or bottom offsets come from the sizes alone and are not added to base X or Y.
		/// </summary>
		private Rectangle GetImageRectangle(Image img, Rectangle baseRect)
		{
			Rectangle imgRect;		
			switch (m_WPInfo.ImageLoc)
			{
				case WelcomePageInfo.ImageLocation.Stretch:
				{
					imgRect  = new Rectangle(baseRect.X , baseRect.Y, baseRect.Width, baseRect.Height);
					break;
				}
				case WelcomePageInfo.ImageLocation.UpperLeft:
				{
					imgRect  = new Rectangle(baseRect.X ,
						baseRect.Y,
						(baseRect.Width - img.Width > 0) ? img.Width : baseRect.Width,
						(baseRect.Height - img.Height > 0) ? img.Height : baseRect.Height);
					break;
				}
				case WelcomePageInfo.ImageLocation.UpperCenter:
				{
					imgRect  = new Rectangle(((baseRect.Width - img.Width) > 0) ? ((baseRect.Width - img.Width)/2) : baseRect.X,
						baseRect.Y,
						(baseRect.Width - img.Width > 0 ) ? img.Width : baseRect.Width,
						(baseRect.Height - img.Height > 0) ? img.Height : baseRect.Height);					
					break;
				}
				case WelcomePageInfo.ImageLocation.UpperRight:
				{
					imgRect  = new Rectangle((baseRect.Width - img.Width > 0) ? (baseRect.Width - img.Width) : baseRect.X,
						baseRect.Y,
						(baseRect.Width - img.Width > 0 ) ? img.Width : baseRect.Width,
						(baseRect.Height - img.Height > 0) ? img.Height : baseRect.Height);					
					break;
				}
				case WelcomePageInfo.ImageLocation.MiddleLeft:
				{
					imgRect  = new Rectangle(baseRect.X,
						(baseRect.Height - img.Height > 0) ? ((baseRect.Height - img.Height)/2) : baseRect.Y,
						(baseRect.Width - img.Width > 0 ) ? img.Width : baseRect.Width,
						(baseRect.Height - img.Height > 0) ? img.Height : baseRect.Height);
					break;
				}
				case WelcomePageInfo.ImageLocation.Center:
				{
					imgRect  = new Rectangle(((baseRect.Width - img.Width) > 0) ? ((baseRect.Width - img.Width)/2) : baseRect.X,
						(baseRect.Height - img.Height > 0) ? ((baseRect.Height - img.Height)/2) : baseRect.Y,
						(baseRect.Width - img.Width > 0 ) ? img.Width : baseRect.Width,
						(baseRect.Height - img.Height > 0) ? img.Height : baseRect.Height);
					break;
				}
				case WelcomePageInfo.ImageLocation.MiddleRight:
				{
					imgRect  = new Rectangle((baseRect.Width - img.Width > 0) ? (baseRect.Width - img.Width) : baseRect.X,
						(baseRect.Height - img.Height > 0) ? ((baseRect.Height - img.Height)/2) : baseRect.Y,
						(baseRect.Width - img.Width > 0 ) ? img.Width : baseRect.Width,
						(baseRect.Height - img.Height > 0) ? img.Height : baseRect.Height);
					break;
				}
				case WelcomePageInfo.ImageLocation.LowerLeft:
				{
					imgRect  = new Rectangle(baseRect.X,
						(baseRect.Height - img.Height > 0) ? (baseRect.Height - img.Height) : baseRect.Y,
						(baseRect.Width - img.Width > 0 ) ? img.Width : baseRect.Width,
						(baseRect.Height - img.Height > 0) ? img.Height : baseRect.Height);
					break;
				}
				case WelcomePageInfo.ImageLocation.LowerCenter:
				{
					imgRect  = new Rectangle(((baseRect.Width - img.Width) > 0) ? ((baseRect.Width - img.Width)/2) : baseRect.X,
						(baseRect.Height - img.Height > 0) ? (baseRect.Height - img.Height) : baseRect.Y,
						(baseRect.Width - img.Width > 0 ) ? img.Width : baseRect.Width,
						(baseRect.Height - img.Height > 0) ? img.Height : baseRect.Height);
					break;
				}
				case WelcomePageInfo.ImageLocation.LowerRight:
				{
					imgRect  = new Rectangle((baseRect.Width - img.Width > 0) ? (baseRect.Width - img.Width) : baseRect.X,
						(baseRect.Height - img.Height > 0) ? (baseRect.Height - img.Height) : baseRect.Y,
						(baseRect.Width - img.Width > 0 ) ? img.Width : baseRect.Width,
						(baseRect.Height - img.Height > 0) ? img.Height : baseRect.Height);
					break;
				}
				default:
				{
					imgRect  = new Rectangle(baseRect.X, baseRect.Y, baseRect.Width, baseRect.Height);
					break;
				}
			}
			return imgRect;
		}

		/// <summary>
		/// The text box keeps its size and is placed by TextLoc, txtMargins away from the chosen
		/// edges. Example, LowerRight with base 1024x718, text 270x220 and margin 20:
		/// x=1024-270-20=734, y=718-220-20=478. Any other value falls back to the LowerLeft layout.
		/// </summary>
		private Rectangle GetTextRectangle(Rectangle baseTxtRect, Rectangle baseRect, int txtMargins)
		{
			Rectangle Rect;  
			switch (m_WPInfo.TextLoc)
			{
				case WelcomePageInfo.TextLocation.UpperLeft:
				{
					Rect  = new Rectangle(baseRect.X + txtMargins,
						baseRect.Y + txtMargins, 
						baseTxtRect.Width,
						baseTxtRect.Height);
					break;
				}
				case WelcomePageInfo.TextLocation.UpperCenter:
				{
					Rect  = new Rectangle((baseRect.Width - baseTxtRect.Width)/2,
						baseRect.Y + txtMargins, 
						baseTxtRect.Width,
						baseTxtRect.Height);
					break;
				}
				case WelcomePageInfo.TextLocation.UpperRight:
				{
					Rect  = new Rectangle(baseRect.Width - baseTxtRect.Width - txtMargins,
						baseRect.Y + txtMargins,  
						baseTxtRect.Width,
						baseTxtRect.Height);
					break;
				}
				case WelcomePageInfo.TextLocation.MiddleLeft:
				{
					Rect  = new Rectangle(baseRect.X + txtMargins,
						(baseRect.Height - baseTxtRect.Height)/2,
						baseTxtRect.Width,
						baseTxtRect.Height);
					break;
				}
				case WelcomePageInfo.TextLocation.Center:
				{
					Rect  = new Rectangle((baseRect.Width - baseTxtRect.Width)/2,
						(baseRect.Height - baseTxtRect.Height)/2, 
						baseTxtRect.Width,
						baseTxtRect.Height);
					break;
				}
				case WelcomePageInfo.TextLocation.MiddleRight:
				{
					Rect  = new Rectangle(baseRect.Width - baseTxtRect.Width - txtMargins,
						(baseRect.Height - baseTxtRect.Height)/2,  
						baseTxtRect.Width,
						baseTxtRect.Height);
					break;
				}
				case WelcomePageInfo.TextLocation.LowerLeft:
				{
					Rect  = new Rectangle(baseRect.X + txtMargins,
						baseRect.Height - baseTxtRect.Height - txtMargins,
						baseTxtRect.Width,
						baseTxtRect.Height);
					break;
				}
				case WelcomePageInfo.TextLocation.LowerCenter:
				{
					Rect  = new Rectangle((baseRect.Width - baseTxtRect.Width)/2,
						baseRect.Height - baseTxtRect.Height - txtMargins, 
						baseTxtRect.Width,
						baseTxtRect.Height);
					break;
				}
				case WelcomePageInfo.TextLocation.LowerRight:
				{
					Rect  = new Rectangle(baseRect.Width - baseTxtRect.Width - txtMargins,
						baseRect.Height - baseTxtRect.Height - txtMargins, 
						baseTxtRect.Width,
						baseTxtRect.Height);
					break;
				}
				default:
				{
					Rect  = new Rectangle(baseRect.X + txtMargins,
						baseRect.Height - baseTxtRect.Height - txtMargins, 
						baseTxtRect.Width,
						baseTxtRect.Height);
					break;
				}
        }
			return Rect;
		}

		/// <summary>
		/// A WelcomePage.JPG already in the working folder is reused. Otherwise a 1024x768 page is
		/// drawn: a light steel blue background, a 2-pixel rule at y=50, the configured picture
		/// placed below the rule by GetImageRectangle, the address text in a 270x220 box with
		/// 20-pixel margins, and a "Welcome!" title at (50,10). The result is saved as JPEG and
		/// m_ImgPath is pointed at it; false is returned when the configured picture file does not
		/// exist.
		/// </summary>
		private bool CreateWelcomePageImage()
		{
			string welcomePagePath = WorkingFolder + "WelcomePage.JPG";
			if(File.Exists(welcomePagePath))
			{
				m_WPInfo.m_ImgPath = welcomePagePath;
				return true;
			}
			if( m_WPInfo != null )
			{
				Rectangle area = new Rectangle(0, 0, 1024, 768);
				Rectangle txtArea = new Rectangle(0,0, 270, 220);
				Infragistics.Win.UltraWinDock.Margins titleMargin = new Infragistics.Win.UltraWinDock.Margins(50,10,0,0);
				Rectangle imgArea = new Rectangle(area.X, area.Y + 50, area.Width - area.X, area.Height - area.Y - 50);
				// Title strip 50 pixels high, starting 50 pixels in from the left edge.
				Rectangle defTitleArea = new Rectangle(area.X + titleMargin.Left, area.Y + titleMargin.Top, area.Width, 50);
				Bitmap canvas = new Bitmap(area.Width, area.Height);
				if(File.Exists(m_WPInfo.m_ImgPath))
				{		
					Image img = Image.FromFile(m_WPInfo.m_ImgPath);
					Rectangle imgRect = GetImageRectangle(img, imgArea);
					Rectangle newTxtRect = GetTextRectangle(txtArea, imgArea, 20);
					using (Graphics g = Graphics.FromImage(canvas))
					{			
						g.Clear(Color.LightSteelBlue);
						g.DrawLine(new Pen(Color.Black, 2), area.X, area.Y + 50, area.Width, area.Y + 50);
						g.DrawImage(img, imgRect.X, imgRect.Y, imgRect.Width, imgRect.Height);
						g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
						g.DrawString(m_WPInfo.m_WelcomPageText, new Font("Tahoma", 12), Brushes.Black, newTxtRect);
						g.DrawString("Welcome!", new Font("Tahoma", 20), Brushes.Black, defTitleArea);
					}
					canvas.Save(welcomePagePath, System.Drawing.Imaging.ImageFormat.Jpeg); 
					m_WPInfo.m_ImgPath = welcomePagePath;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Reads pated\Welcome.xml under the database path; only the exact text "true" in
		/// enableWelcomePage turns the page on. The page goes in at index 0 with visible position
		/// 0, and PopulateItemArray starts the other items at 1 when this returns true.
		/// </summary>
		private bool AddWelcomPage()
		{
			string welcomeFilePath = Shared.Nondb.RegFuncs.GetDatabasePath() + "pated\\Welcome.xml";
			if(!File.Exists(welcomeFilePath))
			{
				return false;
			}

			XDocument xmlDoc = XDocument.Load(welcomeFilePath);
			if(GetElementByName(xmlDoc, "enableWelcomePage") == "true")
			{		 
				ParseWelcomePageInfo(xmlDoc);
				if(CreateWelcomePageImage())
				{
					PlayerItem welcomPageItem = new PlayerItem()
					{
						PlayerItemType = EPlayerItemType.WelcomePage,
						Folder = Path.GetDirectoryName(m_WPInfo.m_ImgPath),
						File = Path.GetFileName(m_WPInfo.m_ImgPath),
						Description = "Welcome Page",
						PlayerItemOrigin = EPlayerItemOrigin.Undefined,
						ImageIndex = 0,							
						VisiblePosition = 0,  
						TopicID = 0
					};
					ia.Insert(0, welcomPageItem);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Reads the name0 elements from show.xml in the patient-education temp folder. Each
		/// element needs file, display and type attributes; topicId is optional and defaults to 0.
		/// The type must name an EPlayerItemType value and, unless it is IndTopic, an
		/// EPlayerItemImageIndex value too, or Enum.Parse throws. Items are inserted at consecutive
		/// positions after the optional welcome page, so ia order and VisiblePosition follow the
		/// file order.
		/// </summary>
		private void PopulateItemArray()
		{
			var filePath = string.Format("{0}{1}",
				presentcontrol1.CasePresentationControl.CaseOutlineControl.PatientEdTempFolder, "show.xml");
			if (!File.Exists(filePath))
				return;

			var xmlElements = XDocument.Load(filePath).Descendants("name0")
								.Select(c => c)
								.ToList()
								.Select(x => new
								{
									FilePath = x.Attribute("file").Value,
									Display = x.Attribute("display").Value,
									Type = (EPlayerItemType)Enum.Parse(typeof(EPlayerItemType), x.Attribute("type").Value),
									TopicId = int.Parse(x.Attribute("topicId") == null ? "0" : x.Attribute("topicId").Value)
								});

			int visiblePosition = 0;

			// The welcome page takes position 0, shifting the show items to start at 1.
			if(AddWelcomPage())
				visiblePosition++; // BUG #66167

			foreach(var xElement in xmlElements
								.ToList()
								.Select(xElement => new PlayerItem
								{
									PlayerItemType = xElement.Type,
									Folder = xElement.Type == EPlayerItemType.SnapShot ? SnapshotFolder : "",
									File = xElement.Type == EPlayerItemType.SnapShot ? string.Format("{0}.{1}", xElement.Display, System.Drawing.Imaging.ImageFormat.Png) : "\\",
									Description = xElement.Display,
									PlayerItemOrigin = EPlayerItemOrigin.Undefined,
									ImageIndex = (int) (xElement.Type == EPlayerItemType.IndTopic ? EPlayerItemImageIndex.Topic : (EPlayerItemImageIndex)Enum.Parse(typeof(EPlayerItemImageIndex), xElement.Type.ToString())),
									VisiblePosition = visiblePosition,
									TopicID = xElement.TopicId
								}))
			{
				ia.Insert(visiblePosition++, xElement);
			}
		}

		/// <summary>
		/// Added to the player's control strip (child 2), anchored top-right beside the countdown
		/// label at (400,70).
		/// </summary>
		private void AddVolumeControl()
		{
			var volumeTrackBar = new VolumeControl
										{
											Location = new Point(460, 65),
											Name = "volumeTrackBar",
											Size = new Size(140, 50),
											TabIndex = 0,
											Anchor = (AnchorStyles.Top | AnchorStyles.Right),
											BackColor = VolumeBackgroundColor
											};

			guru.Controls[0].Controls[2].Controls.Add(volumeTrackBar);
		}

		/// <summary>
		/// Looks up the player library's MarkupVideo type by name. Only when the current video
		/// control is named videoPanel does it set that control's Enabled to false through a
		/// dynamic call; otherwise nothing changes.
		/// </summary>
		private void DisableDrawing()
		{
			var guruType = typeof (GuruG3);
			var markupVideoType = guruType.Assembly.GetType("DradaVia.MedVisor.MarkupVideo");
			var controlToConvert = GetVideoControl();			
			if(controlToConvert == null || controlToConvert.Name != "videoPanel")
				return;
			var convertedControl = Convert.ChangeType(controlToConvert, markupVideoType);
			((dynamic)convertedControl).Enabled = false;
		}

		/// <summary>
		/// Adds a 4-pixel 3D line at y=18 across the control strip. It then fixes the content
		/// area's bounds to 600x490 at (10,10) and the strip's to 600x100 at (10,520).
		/// </summary>
		private void AddLabelSeparator()
		{
			var label = (Label)typeof(GuruG3).Assembly.CreateInstance("DradaVia.MedVisor.ScrollingLabel");
			label.Height = 4;
			label.Width = 600;
			label.BorderStyle = BorderStyle.Fixed3D;
			label.BackColor = BackgroundColor;
			label.Location = new Point(0, 18);
			guru.Controls[0].Controls[2].Controls.Add(label);
			label.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			guru.Controls[0].Controls[1].Bounds = new Rectangle(10, 10, 600, 490);
			guru.Controls[0].Controls[2].Bounds = new Rectangle(10, 520, 600, 100);
		}

		/// <summary>
		/// Created from the player library's ScrollingLabel type by name. Its first text comes from
		/// m_alarmCounter, so 0 shows 00:00.
		/// </summary>
		private void AddCountdownTimerLabel()
		{
			m_countdownTimerLabel = (Label) typeof (GuruG3). Assembly.CreateInstance("DradaVia.MedVisor.ScrollingLabel");
			m_countdownTimerLabel.Text = GetTimeFromSeconds(m_alarmCounter);
			m_countdownTimerLabel.Font = new Font("Microsoft Sans Serif", 12, FontStyle.Bold);
			m_countdownTimerLabel.BackColor = Color.Transparent;
			m_countdownTimerLabel.Location = new Point(400, 70);
			m_countdownTimerLabel.Size = new Size(50, 50);
			m_countdownTimerLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			guru.Controls[0].Controls[2].Controls.Add(m_countdownTimerLabel);
		}

		/// <summary>
		/// Closes the first three control panes in the dock manager's collection; the case
		/// presentation control is shown instead inside the split container.
		/// </summary>
		private void ClosePanes()
		{
			ultraDockManager1.ControlPanes[0].Close();
			ultraDockManager1.ControlPanes[1].Close();
			ultraDockManager1.ControlPanes[2].Close();
		}

		/// <summary>
		/// Child 9 of the strip is the scrub bar per GuruMainControls. The Bounds set right after
		/// this overrides the Location, leaving the bar at (150,20) with size 250x100.
		/// </summary>
		private void ChangeSeekBarPosition()
		{
			guru.Controls[0].Controls[2].Controls[9].Location = new Point(100, 10);
			guru.Controls[0].Controls[2].Controls[9].Bounds = new Rectangle(150, 20, 250, 100);
			guru.Controls[0].Controls[2].Controls[9].BackColor = Color.Transparent;
			guru.Controls[0].Controls[2].Controls[9].Anchor = (AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
		}

		/// <summary>
		/// Hides strip children 0–4, 8 and 10, which GuruMainControls names as the undo, text,
		/// eraser, pen colour, pen style, redo and snapshot buttons. Previous (5), play (6), next
		/// (7) and the scrub bar (9) stay visible.
		/// </summary>
		private void MakeUnusedControlsInvisible()
		{
			guru.Controls[0].Controls[2].Controls[0].Visible = false;
			guru.Controls[0].Controls[2].Controls[1].Visible = false;
			guru.Controls[0].Controls[2].Controls[2].Visible = false;
			guru.Controls[0].Controls[2].Controls[3].Visible = false;
			guru.Controls[0].Controls[2].Controls[4].Visible = false;
			guru.Controls[0].Controls[2].Controls[8].Visible = false;
			guru.Controls[0].Controls[2].Controls[10].Visible = false;
		}

		/// <summary>
		/// Requests a 1x1 size; Windows Forms raises it to the 936x680 MinimumSize set in
		/// InitializeComponent.
		/// </summary>
		private void SetMinSize()
		{
			Width = 1;
			Height = 1;
		}

		/// <summary>
		/// Reuses the first SplitContainer already inside controlToAdd, or builds one after
		/// clearing controlToAdd. The splitter is fixed 300 pixels from the right edge, so a
		/// 1000-pixel-wide area puts it at 700. Both panels are emptied and refilled, mainPanel on
		/// the left and the titled topic list on the right, so each call replaces the previous
		/// content.
		/// </summary>
		private static void AddControlToSplitContainer(Control mainPanel, Control topicList, Control controlToAdd)
		{
			SplitContainer splitContainer = null;
			foreach(SplitContainer control in controlToAdd.Controls.OfType<SplitContainer>())
			{
				splitContainer = control;
				break;
			}
			if(splitContainer == null)
			{
				splitContainer = new SplitContainer()
				{
					Name = "splitContainer",
					SplitterDistance = controlToAdd.ClientRectangle.Width - 300,
					IsSplitterFixed = true,
					Dock = DockStyle.Fill,
					Panel1 = {BackColor = BackgroundColor}
				};
				mainPanel.Dock = DockStyle.Fill;
				controlToAdd.Controls.Clear();
				controlToAdd.Controls.Add(splitContainer);
			}
			splitContainer.Panel1.Controls.Clear();
			splitContainer.Panel2.Controls.Clear(); 
			splitContainer.Panel1.Controls.Add(mainPanel);
			var tableLayout = AddTitlieToTopicList(topicList);
			splitContainer.Panel2.Controls.Add(tableLayout); 
		}

		// VSTS#3805 and VSTS#3807 changed mainForm line of code to work on a specific control
		private static SplitContainer GetSplitContainer(Control mainPanel, Control topicList, Control controlToAdd)
		{
			// Same layout as AddControlToSplitContainer, except that a new container is returned
			// rather than added to controlToAdd, so the caller can pass it to the player; an
			// existing container is reused in place.
			SplitContainer splitContainer = null;
			foreach (SplitContainer control in controlToAdd.Controls.OfType<SplitContainer>())
			{
				splitContainer = control;
				break;
			}
			if (splitContainer == null)
			{
				splitContainer = new SplitContainer()
					{
						Name = "splitContainer",
						SplitterDistance = controlToAdd.ClientRectangle.Width - 300,
						IsSplitterFixed = true,
						Dock = DockStyle.Fill,
						Panel1 = { BackColor = BackgroundColor }
					};
				mainPanel.Dock = DockStyle.Fill;
			}
			splitContainer.Panel1.Controls.Clear();
			splitContainer.Panel2.Controls.Clear();
			splitContainer.Panel1.Controls.Add(mainPanel);
			var tableLayout = AddTitlieToTopicList(topicList);
			splitContainer.Panel2.Controls.Add(tableLayout);

			return splitContainer;
		}

		/// <summary>
		/// Two rows: a 30-pixel "Topic List" header label using the snapshot pane's background
		/// image, and the topic list filling the rest.
		/// </summary>
		private static TableLayoutPanel AddTitlieToTopicList(Control topicList)
		{
			var resources = new System.Resources.ResourceManager(typeof(PresenterMainForm));
			var topicLabel = (Label)typeof(GuruG3).Assembly.CreateInstance("DradaVia.MedVisor.ScrollingLabel");
			var tableLayoutPanel1 = new TableLayoutPanel 
			{
				ColumnCount = 1,
				Dock = DockStyle.Fill,
				Location = new Point(0, 0),
				Name = "tableLayoutPanel1",
				RowCount = 2,
				Size = new Size(284, 262),
				TabIndex = 0
			};
			tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
			tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			tableLayoutPanel1.BackColor = BackgroundColor;
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			tableLayoutPanel1.Controls.Add(topicLabel, 0, 0);
			tableLayoutPanel1.Controls.Add(topicList, 0, 1);
			topicList.Dock = DockStyle.Fill;
			topicLabel.Dock = DockStyle.Fill;
			topicLabel.Font = new Font("Microsoft Sans Serif", 12, FontStyle.Bold);
			topicLabel.BackgroundImage = (Image)(resources.GetObject("SnapshotsPanel.BackgroundImage"));
			topicLabel.BackgroundImageLayout = ImageLayout.Stretch;
			topicLabel.TextAlign = ContentAlignment.MiddleCenter;
			topicLabel.BorderStyle = BorderStyle.FixedSingle;
			topicLabel.Height = 30;
			topicLabel.ForeColor = Color.White;
			topicLabel.Text = TOPIC_LIST;
			return tableLayoutPanel1;
		}

		private void AddPlayClickEvent()
		{
			// Child 6 of the strip is the play button per GuruMainControls.
			guru.Controls[0].Controls[2].Controls[6].Click += new EventHandler(PlayButton_Click);
		}

		private void AddSeekBarClickEvent()
		{
			// Handlers are attached to the scrub bar, strip child 9.
			guru.Controls[0].Controls[2].Controls[9].MouseDown += new MouseEventHandler(SeekBarMouseDown);
			guru.Controls[0].Controls[2].Controls[9].MouseUp += new MouseEventHandler(SeekBarMouseUp);
		}

		/// <summary>
		/// A left press pauses the video and sets m_seekBarClicked, so the timer stops updating the
		/// label and checking for the end while the user drags.
		/// </summary>
		private void SeekBarMouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left) 
				return;
			PauseVideo();
			m_seekBarClicked = true;	
		}

		private void SeekBarMouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left) 
				return;

			// A release at the very end of the bar counts as the video completing.
			if(GuruScrubbarImageShifting(e))
				Completed(null , null);

			// HACK: Need to let the video sync before we can start playing
			Action playImage = () =>
			{
				var videoControl = GetVideoControl();
				if (m_isPlaying)
				{
					PlayVideo(videoControl);
					SetPlayPauseButtonState(m_isPlaying);
				}
				// Position divided by 10000000 gives whole seconds, and times 100 gives the
				// hundredths GetTimeFromSeconds expects; for example, 450000000 becomes 45, then
				// 4500, shown as 00:45.
				var transform = (int) (GetPosition(videoControl)/10000000);
				m_countdownTimerLabel.Text = GetTimeFromSeconds(transform*100);

				m_startVideo = true;
				m_needToPlayFromTheBegining = false;
				m_seekBarClicked = false;
			};
			// BeginInvoke queues the resume so it runs after the current mouse message has been
			// processed.
			BeginInvoke(playImage);
		}

		/// <summary>
		/// True only when the pointer x is 10 or 11 pixels from the bar's right edge, e.g. 239 or
		/// 240 on a 250-pixel bar.
		/// </summary>
		private bool GuruScrubbarImageShifting(MouseEventArgs e)
		{
			int SCRUBBAR_WIDTH = guru.Controls[0].Controls[2].Controls[9].Width;
			return e.X == (SCRUBBAR_WIDTH - 10) || e.X == (SCRUBBAR_WIDTH - 11);
		}

		/// <summary>
		/// m_needToPlayFromTheBegining is set when the last item finishes, so the next play click
		/// restarts from the first item. m_seekBarClicked marks a drag in progress. m_seekBarValue
		/// holds the scrub bar's original maximum.
		/// </summary>
		private bool m_needToPlayFromTheBegining, m_seekBarClicked;
		private int m_seekBarValue;
		/// <summary>
		/// After the show has ended, a click reactivates the first outline item; otherwise it
		/// toggles between playing and paused and starts or stops the timer to match.
		/// </summary>
		private void PlayButton_Click(object sender, EventArgs e)
		{
			if (m_needToPlayFromTheBegining)
			{
				m_needToPlayFromTheBegining = false;
				presentcontrol1.CasePresentationControl.CaseOutlineControl.SetFirstItemOnListActive(true);
			}
			else
			{		
				if (m_isPlaying)
				{
					m_isPlaying = false;                 
					LaunchShowTimer.Stop();                         
				}
				else
				{
					m_isPlaying = true;
					LaunchShowTimer.Start();
				}
				SetPlayPauseButtonState(m_isPlaying);
			}
			
		}

		/// <summary>
		/// Used for every still item in show mode.
		/// </summary>
		private void DisableScrubBar()
		{
			SetMaxValueOfScrubBar(0);
		}

		/// <summary>
		/// Restores the maximum captured in SetLaunchShowMode; used when a movie is shown.
		/// </summary>
		private void EnableScrubBar()
		{
			SetMaxValueOfScrubBar(m_seekBarValue);
		}

		// Dirty hack to prevent the scrubar from seeking. In guru.cs SeekBarScroll disable MinValue = MaxValue = 0
		private void SetMaxValueOfScrubBar(int value)
		{
			// Writes the private _max field found by GetScrubBar.
			FieldInfo maxValueField;
			object scrubBar = GetScrubBar(out maxValueField);
			maxValueField.SetValue(scrubBar, value);	
		}

		private int GetMaxValueOfScrubBar()
		{
			FieldInfo maxValueField;
			object scrubBar = GetScrubBar(out maxValueField);
			return (int) maxValueField.GetValue(scrubBar);	
		}

		/// <summary>
		/// Reads the player's private scrubBar field and returns it together with the FieldInfo of
		/// that control's private _max field. Both are found by name, so this fails if those member
		/// names change.
		/// </summary>
		private object GetScrubBar(out FieldInfo scrubBarMaxField)
		{
			var guruType = typeof (GuruG3). Assembly.GetType("DradaVia.GuruG3.GuruG3");
			var scrubBarField = guruType.GetFields(BindingFlags.Instance | BindingFlags.NonPublic).FirstOrDefault(x => x.Name == "scrubBar");
			var scrubBar = scrubBarField.GetValue(guru);
			scrubBarMaxField = scrubBarField.FieldType.GetFields(BindingFlags.Instance | BindingFlags.NonPublic).FirstOrDefault(x => x.Name == "_max");
			return scrubBar;	
		}

		/// <summary>
		/// Takes the pause image while playing, or the play image otherwise, from the player
		/// library's private resources class. It sets the image on the play button (strip child 6)
		/// and updates the tooltip through the player's private tooltip field, all by reflection on
		/// member names.
		/// </summary>
		private void SetPlayPauseButtonState(bool isPlaying)
		{
			var propertyArray = typeof(GuruG3).Assembly.GetType("DradaVia.GuruG3.Properties.Resources").GetProperties(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Instance);
			var playImage	= isPlaying
					? (Bitmap)propertyArray.FirstOrDefault(x => x.Name == "pause").GetValue(guru.Controls[0].Controls[2].Controls[6], null)
					: (Bitmap)propertyArray.FirstOrDefault(x => x.Name == "play").GetValue(guru.Controls[0].Controls[2].Controls[6], null);

			var toolTipText = isPlaying	? "Pause" : "Play";

			var playButtonFieldInfo = typeof (GuruG3). Assembly.GetType("DradaVia.GuruG3.GuruG3").GetFields(BindingFlags.Instance | BindingFlags.NonPublic).FirstOrDefault(x => x.Name == "playButton");
			playButtonFieldInfo.FieldType.GetProperties().FirstOrDefault(x => x.Name == "Image").SetValue(guru.Controls[0].Controls[2].Controls[6], playImage, null);
			
			var guruTooltipFieldInfo = typeof (GuruG3). Assembly.GetType("DradaVia.GuruG3.GuruG3").GetFields(BindingFlags.Instance | BindingFlags.NonPublic).FirstOrDefault(x => x.Name == "tooltip");
			var guruTooltip = guruTooltipFieldInfo.GetValue(guru) as ToolTip;
			guruTooltip.SetToolTip(playButtonFieldInfo.GetValue(guru) as Control, toolTipText);
		}

		/// <summary>
		/// Fires every 100 ms while the show plays. For videos it follows the playback position;
		/// for everything else it counts down 250 ticks and then advances.
		/// </summary>
		private void LaunchShowTimer_Tick(object sender, EventArgs e)
		{
			var currentItem = GetCaseOutlineControl().GetActiveGroupPlayerItem();
			// A next item exists when some item in ia has the following visible position; for
			// example, current position 2 needs an item at 3.
			bool hasNextPlayerItem =
				ia.Cast<PlayerItem>().FirstOrDefault(x => x.VisiblePosition == (currentItem.VisiblePosition + 1)) !=
					null;

			if(IsMediaVideo())
			{
				if (!m_seekBarClicked)
				{
					var videoControl = GetVideoControl();
					// Playback has ended when the position equals the duration.
					if (GetPosition(videoControl) == GetDuration(videoControl))
					{
						OnVideoCompleted(hasNextPlayerItem);
					}
					else
					{
						var seekBarPosition = (int)(GetPosition(videoControl) / 10000000);
						m_countdownTimerLabel.Text = GetTimeFromSeconds(seekBarPosition * 100); // "seek bar position * 100" equals a number of milliseconds
					}
				}
			}
			else
			{
				// Remaining time in hundredths is (250 - counter) * 10; counter 0 gives 2500,
				// shown as 00:25, and counter 150 gives 1000, shown as 00:10.
				if(m_countdownTimerLabel != null)
					m_countdownTimerLabel.Text = GetTimeFromSeconds((TIME_FOR_TOPIC_CHANGING - m_alarmCounter) * 10);

				// The advance fires exactly at 250. After the last item stops the timer, the
				// counter sits one past that value until RestartTimer zeroes it.
				if(m_alarmCounter == TIME_FOR_TOPIC_CHANGING)
				{
					// Close Insurance Benefits popup before changing to the new topic
					if(currentItem.PlayerItemType == EPlayerItemType.InsuranceBenefits)
					{
						// The advance is queued and the modal benefits form is closed first, so
						// the next item is shown after the close has been processed.
						Action changePlayerItem = () => PlayNextTopic(hasNextPlayerItem);
						BeginInvoke(changePlayerItem);
						TxPresenter.Helper_Forms.TxInsuranceBenefitsDetailsForm.CloseModal();
					}
					else
					{
						PlayNextTopic(hasNextPlayerItem);
					}
				}

				m_alarmCounter++;
			}
		}

		/// <summary>
		/// Its signature matches the player's Completed event, so SubscribeToCompletedEvent can
		/// bind it. It is also called with nulls when the seek bar is released at its end.
		/// </summary>
		private void Completed(object sender, EventArgs e)
		{
			var currentItem = GetCaseOutlineControl().GetActiveGroupPlayerItem();
			var hasNextPlayerItem =
				ia.Cast<PlayerItem>().FirstOrDefault(x => x.VisiblePosition == (currentItem.VisiblePosition + 1)) !=
					null;

			OnVideoCompleted(hasNextPlayerItem);
		}

		private void OnVideoCompleted(bool hasNextPlayerItem)
		{
			// Clearing m_startVideo keeps a pending seek-bar callback from replaying the finished
			// video, and the label is reset to 00:00.
			m_startVideo = false;
			m_countdownTimerLabel.Text = GetTimeFromSeconds(0);
			PlayNextTopic(hasNextPlayerItem);
		}

		/// <summary>
		/// GetPosition and GetDuration read MarkupVideo properties by name through reflection and
		/// cast the result to long.
		/// </summary>
		private static long GetPosition(Control videoControl)
		{
			return (long)typeof(GuruG3).Assembly.GetType("DradaVia.MedVisor.MarkupVideo").
						GetProperties(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).
						FirstOrDefault(x => x.Name == "Position").GetValue(videoControl, null);
		}

		private static long GetDuration(Control videoControl)
		{
			return (long)typeof(GuruG3).Assembly.GetType("DradaVia.MedVisor.MarkupVideo").
						GetProperties(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).
						FirstOrDefault(x => x.Name == "Duration").GetValue(videoControl, null);
		}

		private void PlayVideo(Control videoControl)
		{
			// Does nothing after a video has completed, until m_startVideo is set again.
			if(!m_startVideo)
				return;
			typeof(GuruG3).Assembly.GetType("DradaVia.MedVisor.MarkupVideo").GetMethods()
						.FirstOrDefault(x => x.Name == "Play").Invoke(videoControl, null);
		}

		/// <summary>
		/// Invokes MarkupVideo's Pause on the current video control by reflection; unlike
		/// PlayVideo, it has no m_startVideo gate.
		/// </summary>
		private void PauseVideo()
		{
			typeof(GuruG3).Assembly.GetType("DradaVia.MedVisor.MarkupVideo").GetMethods()
						.FirstOrDefault(x => x.Name == "Pause").Invoke(GetVideoControl(), null);			
		}

		/// <summary>
		/// Advances through nextButton_Click, that is FastForward. At the last item it stops the
		/// timer, shows the play image and marks the show to restart from the first item on the
		/// next play click.
		/// </summary>
		private void PlayNextTopic(bool hasNextPlayerItem)
		{
			if(hasNextPlayerItem)
			{
				nextButton_Click(null, null);
			} 
			else 
			{
				m_needToPlayFromTheBegining = true;
				m_isPlaying = false;
				SetPlayPauseButtonState(m_isPlaying);
				LaunchShowTimer.Stop();
			}
		}

		/// <summary>
		/// The video panel is the first child of the content area until AddControlToSplitContainer
		/// wraps it. After that the path is content area, then the split container, then its first
		/// panel, then the moved control.
		/// </summary>
		private Control GetVideoControl()
		{
			return (guru.Controls[0].Controls[1].Controls[0].Name == "videoPanel")
					? guru.Controls[0].Controls[1].Controls[0]
					: guru.Controls[0].Controls[1].Controls[0].Controls[0].Controls[0];
		}

		/// <summary>
		/// The argument is in hundredths of a second: 6000 per minute and 100 per second. For
		/// example, 7550 gives 1 minute and 75-60=15 seconds, formatted 01:15; each part is
		/// zero-padded to two digits.
		/// </summary>
		private string GetTimeFromSeconds(int seekBarPosition)
		{
			int minutes = seekBarPosition / 6000;
			int seconds = (seekBarPosition / 100) - (minutes * 60);
			var time = new DateTime(1, 1, 1, 0, minutes, seconds);
			return string.Format("{0}:{1}", (time.Minute > 9) ? time.Minute.ToString(): string.Format("0{0}",time.Minute),
			(time.Second >9) ? time.Second.ToString() : string.Format("0{0}",time.Second)); 
		}

		#region Media Video
		/// <summary>
		/// Loads the topic record for the active item's TopicID. The item is a video only when the
		/// record has a positive id and a multimedia file name whose extension is not a still-image
		/// type.
		/// </summary>
		private bool IsMediaVideo()
		{
			PlayerItem currentItem = GetCaseOutlineControl().GetActiveGroupPlayerItem();
			PORep.PatientEd.PETopicRecord rec = new PORep.PatientEd.PETopicRecord();
			rec.Load<PORep.PatientEd.PETopicRecord>(currentItem.TopicID);
			if (rec != null && rec.TopicId > 0 && rec.MultimediaFileName.Length > 0)
			{
				return !IsImage(Path.GetExtension(rec.MultimediaFileName));
			}

			return false;
		}

		/// <summary>
		/// Case-insensitive match against .JPG, .BMP, .PNG and .GIF; ".png" counts as an image,
		/// ".mp4" does not.
		/// </summary>
		private static bool IsImage(string fileExt)
		{
			return fileExt.ToUpper().CompareTo(".JPG") == 0 ||
				fileExt.ToUpper().CompareTo(".BMP") == 0 ||
				fileExt.ToUpper().CompareTo(".PNG") == 0 ||
				fileExt.ToUpper().CompareTo(".GIF") == 0;
		}
		#endregion
		/// <summary>
		/// Wraps the single argument string in an array and launches with the topic, so the form is
		/// shown modeless and the topic is opened at once.
		/// </summary>
		public static void LaunchPresenterWindowWithTopicSelected(pe_args info, string args)
		{
			string[] argsCmpArray = { args };
			LaunchMainWindowWithTopic(argsCmpArray, true, info);
		}

		/// <summary>
		/// Points all four panels at the shared ia, then creates and selects a fresh patient and
		/// hands it to the case presentation control. Assigning Patient goes through the setter,
		/// which subscribes to the patient or swaps it. Errors are reported and swallowed.
		/// </summary>
		private void SetPatientIdAndCaseIdInAllPanels(int patientID, int caseId)
		{
			try
			{
				this.GetCaseOutlineControl().PlayerItems = ia;
				this.patientedu3.PlayerItems = ia;
				this.presentcontrol1.CasePresentationControl.PlayerItems = ia;
				this.SnapshotsPanel.PlayerItems = ia;

				this.Patient = new POAssist.Patient();
				this.Patient.Select( patientID );
				this.presentcontrol1.CasePresentationControl.Patient = this.Patient;
			}
			catch(Exception e)
            {
                MessageBox.Show( Properties.Resources.ErrPatIDCaseID, Properties.Resources.PelneroDentalSystems,
								MessageBoxButtons.OK, MessageBoxIcon.Error );
                Console.WriteLine(e.Message);
            }
			
		}

		public void ShowEmptyWindow()
		{
			// Deactivating the active group leaves the player with nothing selected.
			if ((GetCaseOutlineControl().CaseOutlineExplorerBar.Groups.Count > 0) && (GetCaseOutlineControl().CaseOutlineExplorerBar.ActiveGroup != null))
			{
				GetCaseOutlineControl().CaseOutlineExplorerBar.ActiveGroup.Active = false;
			}
		}

		/// <summary>
		/// Scans for the first argument that starts with /ID or /CASEID, ignoring case, and
		/// converts the rest; "/ID1234" gives 1234 and "/caseid7" gives 7. A bad /ID value ends the
		/// scan with 0, while a bad /CASEID value is logged and the scan moves on to the next
		/// argument.
		/// </summary>
		private static int ProcessCommandLine(string[] args, bool needPatientID)
		{
			int value = 0;				
			try
			{
				int i = args.Length;
				foreach (string s in args)
				{
					if(needPatientID)
					{
						if (String.Compare("/ID", 0, s, 0, 3, true)==0)
						{
							value = Convert.ToInt32(s.Substring(3));
							break;
						}
					}
					else
					{
						if (String.Compare("/CASEID", 0, s, 0, 7, true)==0)
						{
							try
							{
								value = Convert.ToInt32(s.Substring(7));
								break;
							}
							catch (Exception e)
							{
								Console.WriteLine(e.Message);
							}
						}
					}
				}
			}
			catch(Exception e)
			{
				Console.WriteLine( e.Message );
				return 0;
			}
			return value;
		}

		private static bool isLaunchShowMode(string[] args)
		{
			// Exact, case-sensitive match of a whole argument.
			return args.Contains("LaunchShow");
		}

		/// <summary>
		/// "/PROCID4120" gives 4120, matched case-insensitively, and 0 is returned when the
		/// argument is absent. A non-numeric value throws, which the launcher's catch reports.
		/// </summary>
		private static long GetParentProcId(string[] args)
		{
			for (int i = 0; i < args.Length; i++)
			{
				if (String.Compare("/PROCID", 0, args[i], 0, 7, true)==0)
				{
					return Convert.ToInt32(args[i].Substring(7));
				}
			}
			return 0;
		}

		/// <summary>
		/// The dialog writes the chosen patient into m_selectedPatient by ref; reassigning it
		/// through Patient then runs the setter's new-patient or changed-patient path. The first
		/// case in AllCases becomes current, not the default case chosen at startup.
		/// </summary>
		public void SelectPatient()
		{
			bool res = false;
			Shared.Forms.SelectPatientForm.Launch(this, ref m_selectedPatient, ref res, Shared.Legacy.Password.GetLoggedUserId(), Common.EPelneroModule.Presenter);
			if ( res )
			{
				this.Patient = m_selectedPatient;
				
				if ( Patient.Progress.TreatmentCases.AllCases.Count > 0)
				{
					POAssist.Progress.TxCases.TxCase defTx = Patient.Progress.TreatmentCases.AllCases[0];
					this.presentcontrol1.CasePresentationControl.CurrentCase = defTx;
				}
				else
				{
					//have to clear current case
					this.presentcontrol1.CasePresentationControl.CurrentCase = null;
				}
				this.Text = GetTitleString();
			}
		}

		///<summary>
		///This method checks whether the guru buttons' 
		///visible property need to be enabled or disbaled
		///</summary>
		
		public void EnableGuruButtons()
		{
			var playerCtrl = GetCaseOutlineControl().GetActiveGroupPlayerItem();

			// Nothing changes unless there is an active item and it is found in ia.
			if(playerCtrl != null && ia.Contains(playerCtrl))
			{		
				var activeItemsPosition = ia.IndexOf(playerCtrl);
				var currentPosition = playerCtrl.VisiblePosition;	
				var caseOutLine_GroupsCount = GetCaseOutlineControl().CaseOutlineExplorerBar.Groups.Count;

				if( (currentPosition - 1) <  caseOutLine_GroupsCount)
				{
					guru.NextEnabled = true;
					guru.PreviousEnabled = true;
				}

				if( (currentPosition - 1) < 0)
				{	
					guru.PreviousEnabled = false;
				}

				if(currentPosition + 1 == caseOutLine_GroupsCount)
				{    
					guru.NextEnabled = false;
					guru.PreviousEnabled = caseOutLine_GroupsCount == 1 ? false : true;
				}

				if(m_isLaunchShowMode)
				{
					GetGuruPlayButton().Enabled = true;
				}
			}
		}

		private void prevButton_Click(object sender, EventArgs e)
		{
			// Previous button, routed from the player's PreviousClicked event.
			Rewind(sender);	
			
		}

		private void nextButton_Click(object sender, EventArgs e)
		{
			// Next button, routed from the player's NextClicked event and also called by
			// PlayNextTopic.
			FastForward(sender);
		}

		/// <summary>
		/// Treats the active item's visible position as the index of its outline group, moves to
		/// the next group when one exists, and replays the group click so the outline displays it.
		/// A failure to set the group is shown in a message box, and the click is still raised with
		/// whatever group is then active.
		/// </summary>
		private void FastForward(object sender)
		{
			var playerCtrl = GetCaseOutlineControl().GetActiveGroupPlayerItem();

			if(playerCtrl != null && ia.Contains(playerCtrl))
			{		
				var activeItemsPosition = ia.IndexOf(playerCtrl);
				var currentPosition = playerCtrl.VisiblePosition;	
				var caseOutLine_GroupsCount = GetCaseOutlineControl().CaseOutlineExplorerBar.Groups.Count;
											

				if((currentPosition + 1) < caseOutLine_GroupsCount)
				{
					try
					{
						GetCaseOutlineControl().CaseOutlineExplorerBar.ActiveGroup = GetCaseOutlineControl().
							CaseOutlineExplorerBar.Groups.GetItem(currentPosition + 1);
					}
					catch(Exception ex)
					{
						MessageBox.Show(string.Format(Properties.Resources.InFragisticsBug, ex.Message), Properties.Resources.PelneroDentalSystems
							,MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					var groupEventArgs = new GroupEventArgs(GetCaseOutlineControl().CaseOutlineExplorerBar.ActiveGroup);
					GetCaseOutlineControl().CaseOutLineGroupClick(sender, groupEventArgs);			
					activeItemsPosition++;
				};
			}
		}

		/// <summary>
		/// Mirror of FastForward that moves to the group before the current one; it stops at
		/// position 0, and errors only go to the console.
		/// </summary>
		private void Rewind(object sender)
		{
			var playerCtrl = GetCaseOutlineControl().GetActiveGroupPlayerItem();

			if(playerCtrl != null && ia.Contains(playerCtrl))
			{		
				var activeItemsPosition = ia.IndexOf(playerCtrl);
				var visiblePosition = playerCtrl.VisiblePosition - 1;
							
				if(visiblePosition >= 0)
				{
					try
					{
						GetCaseOutlineControl().CaseOutlineExplorerBar.ActiveGroup = GetCaseOutlineControl().
							CaseOutlineExplorerBar.Groups.GetItem(visiblePosition);
					}
					catch(Exception ex)
					{
						Console.WriteLine("An exception was thrown in rewind :" +  ex.Message);
					}
					var groupEventArgs = new GroupEventArgs(GetCaseOutlineControl().CaseOutlineExplorerBar.ActiveGroup);
					GetCaseOutlineControl().CaseOutLineGroupClick(sender, groupEventArgs);
				};
			}
		}

		/// <summary>
		/// Renders the patient's chart off screen: a new 2D control is drawn into a 1024x768 bitmap
		/// through a progress filter that shows the treatment plan, limited to the current case
		/// when there is one. The result replaces &lt;patientId&gt;Chart.JPG in the
		/// patient-education temp folder and is returned; any error is shown and null is returned.
		/// </summary>
		public Bitmap GetChartImage()
		{
			try
			{
				string chartPath = presentcontrol1.CasePresentationControl.CaseOutlineControl.PatientEdTempPatEdFolder +
					this.m_selectedPatient.PatientId.ToString() + "Chart.JPG";
				if (File.Exists(chartPath))
				{
					File.Delete(chartPath);
				}

				Rallato.Chart.Engine2D.Rallato2DTeethControl newControl = new Rallato.Chart.Engine2D.Rallato2DTeethControl();
				int m_width = 1024;
				int m_height = 768;

				Bitmap bmp = new Bitmap(m_width, m_height);
				PresenterProgressFilter pFilter = new PresenterProgressFilter(this.m_selectedPatient.Progress.Items);
				pFilter.ViewTreatementPlan = true;
				if ( this.CurrentCase != null )
				{
					pFilter.ViewByCase = this.CurrentCase;
				}
				else
				{
					pFilter.ViewByCase = null;
				}

				((Rallato.Shared.IChartEngine)newControl).Mouth = pFilter.MouthFilter;
				pFilter.SetToDefaultChartingState();
				((Rallato.Shared.IChartEngine)newControl).ToBitmap(bmp);
				bmp.Save(chartPath, System.Drawing.Imaging.ImageFormat.Jpeg);
				return bmp;
			}
			catch (System.Exception e)
			{
				string s = e.ToString();
				string s2 = "error";
				MessageBox.Show(s, s2, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return null;
			}
		}

		/// <summary>
		/// Called each time show mode puts a new item on screen. It zeroes the tick counter for a
		/// fresh 25-second countdown, marks the show as playing, starts the timer and shows the
		/// pause image.
		/// </summary>
		private void RestartTimer()
		{
			m_needToPlayFromTheBegining = false;
			m_alarmCounter = 0;
			m_isPlaying = true;
			LaunchShowTimer.Start();
			SetPlayPauseButtonState(m_isPlaying);
		}

		#region Event Handlers
		private void patientChart_ItemClickedEvent(CaseOutlineControl instance, pe_args info)
		{
			// The chart is shown only when rendering succeeded.
			Bitmap bmp = GetChartImage();
			if (bmp != null)
			{
				DisplayImageInGuru(bmp, info.Name);
			}
			EnableGuruButtons();
		}

		private void WelcomePage_ItemClickedEvent(CaseOutlineControl instance, pe_args info)
		{
			// The welcome image is opened from the path CreateWelcomePageImage stored.
			if(m_WPInfo != null)
				DisplayImageInGuru((Bitmap)Image.FromFile(m_WPInfo.m_ImgPath), "Welcome Page");
			EnableGuruButtons();
		}

		private void patientChartArchView_ItemClickedEvent(CaseOutlineControl instance, pe_args info)
		{	
			// Switches to the arch engine and shows the charting control; snapshots are allowed
			// for chart views.
			this.SetChartingEngine(Rallato.Shared.EEngineFlavor.Arch); 
			
			guru.DisplayControl((m_chartingControl as UserControl), "Test");
			guru.SnapshotEnabled = true;
			EnableGuruButtons();
		}


		private void pictureChartMouthViewClickedEvent(CaseOutlineControl instance, pe_args info)
		{
			// Same as the arch view, but using the 3D model engine.
			this.SetChartingEngine(Rallato.Shared.EEngineFlavor.eRallato3DEngine); 
			
			guru.DisplayControl((m_chartingControl as UserControl), "Test");
			guru.SnapshotEnabled = true;
			EnableGuruButtons();
		}

		private void SelectPatientClickedEvent(CasePresentationControl instance, pe_args info)
		{
			SelectPatient();
		}

		private void CaseDetailsClickedEvent(CaseOutlineControl instance, POAssist.Progress.TxCases.TxCase currentCase)
		{
			// Case details use the 2D engine; the HTML is rebuilt only when a case is given, and
			// then the browser is displayed.
			this.SetChartingEngine( Rallato.Shared.EEngineFlavor.eRallatoWindowsEngine );
			if (currentCase != null)
			{
				this.webBrowser1.CreateCaseDetailHTML( currentCase, true, "" );
			}
			Text = GetTitleString();
			DisplayWebBrowserInGuru();
			guru.SnapshotEnabled = true;
			EnableGuruButtons();
		}

		private void CasePresenterPatEducation_ClickEvent(CaseOutlineControl instance, pe_args info)
		{
			if (instance != null)
			{
				PatientEducationClick(info);
			}
		}

		private void InformedConsentForm_ClickedEvent(POAssist.Patient patient, POAssist.Progress.TxCases.TxCase txcase)
		{
			// Button state is updated before the modal consent dialog, which blocks until it is
			// closed and is disposed afterwards.
			EnableGuruButtons();
			using (PresInformedConsentForm informedConsentForm = new PresInformedConsentForm(patient, txcase))
			{			
				informedConsentForm.ShowDialog();
			}
		}

		private void InsBenefites_ClickEvent(CaseOutlineControl instance, POAssist.Patient patient)
		{
			// Clears the player content. In show mode it also disables the scrub bar, shows an
			// empty left panel beside the topic list and restarts the timer before launching the
			// benefits form. The timer tick closes that form through CloseModal when this item's
			// countdown ends.
			this.SetChartingEngine( Rallato.Shared.EEngineFlavor.eRallatoWindowsEngine );
			Text = GetTitleString();
			guru.DisplayControl(null, "Test");
			if (m_isLaunchShowMode)
			{
				DisableScrubBar();
				AddControlToSplitContainer(new Panel(), presentcontrol1, GetGuruContentPresenterControl());
				RestartTimer();
			}
			guru.SnapshotEnabled = false;
			EnableGuruButtons();
			TxPresenter.Helper_Forms.TxInsuranceBenefitsDetailsForm.LaunchModal(m_selectedPatient);
		}

		private void CasePresenterSnapShot_ClickEvent(CaseOutlineControl instance, pe_args info)
		{
			this.SetChartingEngine( Rallato.Shared.EEngineFlavor.eRallatoWindowsEngine );
			// Uses DisplayImgFromFileInGuru, so in show mode it also resets the layout and the
			// timer.
			DisplayImgFromFileInGuru(info.URL);
			EnableGuruButtons();
		}

		private void CasePresenterImage_ClickEvent(CaseOutlineControl instance, pe_args info)
		{
			this.SetChartingEngine( Rallato.Shared.EEngineFlavor.eRallatoWindowsEngine );
			// Loads the file straight into the player; unlike DisplayImgFromFileInGuru, it does no
			// show-mode layout or timer restart.
			guru.DisplayImage(Image.FromFile(info.URL) , "");
			EnableGuruButtons();
		}

		public void DeleteSnapshots()
		{
			SnapshotsPanel.DeleteSnapshots();
		}

		private void patientedu1_ItemDoubleClickedEvent(patientedu instance, pe_args info)
		{
			if (instance != null)
			{
				PatientEducationClick(info);
			}
		}

		private void PatientEducationClick(pe_args info)
		{
			// An empty URL produces a no-content message; otherwise the file extension decides
			// between showing an image and playing a movie.
			if (info.URL.Length > 0)
			{
				if(IsImage(Path.GetExtension(info.URL)))
					DisplayImgFromFileInGuru(info.URL);
				else
					DisplayMovieInGuru(info.URL);
				EnableGuruButtons();
			}
			else
			{	
					System.Windows.Forms.MessageBox.Show(this, Properties.Resources.NoMediaContent, Properties.Resources.PelneroDentalSystems, 
						System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
			}
		}

		private void patientEducationTopicDeleted(pe_args info)
		{
						
		}
		#endregion

		#region Guru
		public void SetBlankBackground()
		{
			// In show mode it shows a plain coloured panel beside the topic list, enables play and
			// restarts the countdown.
			this.SetChartingEngine( Rallato.Shared.EEngineFlavor.eRallatoWindowsEngine );
			Text = GetTitleString();
			if (m_isLaunchShowMode)
			{
				AddControlToSplitContainer(new Panel() { Dock = DockStyle.Fill, BackColor = BackgroundColor }, presentcontrol1, GetGuruContentPresenterControl());
				GetGuruPlayButton().Enabled = true;
				RestartTimer();
			}
		}		

		/// <summary>
		/// Still content: in show mode the scrub bar is disabled, the player's new content is moved
		/// into the left split panel and the countdown restarts.
		/// </summary>
		private void DisplayImageInGuru(Bitmap image, string caption)
		{
			guru.DisplayImage(image , caption);
			if (m_isLaunchShowMode)
			{
				DisableScrubBar();
				AddControlToSplitContainer(GetFirstChildOfGuruContentPresenter(), presentcontrol1, GetGuruContentPresenterControl());
				RestartTimer();
			}
		}

		/// <summary>
		/// Video content: in show mode the scrub bar's saved maximum is restored and m_startVideo
		/// is set so PlayVideo actually starts playback before the timer restarts. The tick then
		/// follows the video position instead of counting down.
		/// </summary>
		private void DisplayMovieInGuru(string url, string controlName = "")
		{
			guru.DisplayMovie(url, controlName);
			
			if (m_isLaunchShowMode)
			{
				EnableScrubBar();
				AddControlToSplitContainer(GetFirstChildOfGuruContentPresenter(), presentcontrol1, GetGuruContentPresenterControl());
				m_startVideo = true;
				PlayVideo(GetVideoControl());
				RestartTimer();
			}
		}

		/// <summary>
		/// Same show-mode handling as DisplayImageInGuru, for an image loaded from a file path.
		/// </summary>
		private void DisplayImgFromFileInGuru(string url, string controlName = "")
		{
			guru.DisplayImage(Image.FromFile(url) , controlName);
			if (m_isLaunchShowMode)
			{
				DisableScrubBar();
				AddControlToSplitContainer(GetFirstChildOfGuruContentPresenter(), presentcontrol1, GetGuruContentPresenterControl());
				RestartTimer();
			}
		}
		//VSTS#3805 and VSTS#3807 changed the following to work on a specific control and not the whole presentermainform.cs
		private void DisplayWebBrowserInGuru()
		{
			// In show mode the container from GetSplitContainer is not attached anywhere; the
			// player displays it as its content instead.
			if (m_isLaunchShowMode)
			{
				DisableScrubBar();
				SplitContainer splitContainer = GetSplitContainer(webBrowser1, presentcontrol1, GetGuruContentPresenterControl());
				guru.DisplayControl(splitContainer, "Test");
				RestartTimer();
			}
			else
				guru.DisplayControl(webBrowser1, "Test");
		}

		/// <summary>
		/// These paths follow GuruMainControls: the player's first child, then the strip (2) or the
		/// content area (1), then the indexed child.
		/// </summary>
		private Control GetGuruPlayButton()
		{
			return guru.Controls[0].Controls[2].Controls[6];
		}

		private Control GetGuruContentPresenterControl()
		{
			return guru.Controls[0].Controls[1];
		}

		private Control GetFirstChildOfGuruContentPresenter()
		{
			return guru.Controls[0].Controls[1].Controls[0];
		}
		#endregion

		#region 3D stuff
		/// <summary>
		/// Swaps the charting control for the requested flavor, carrying over the selected tooth
		/// positions and the image-service connection. It shows a wait cursor while working and
		/// returns false if anything throws.
		/// </summary>
		private bool SetChartingEngine(Rallato.Shared.EEngineFlavor eengine)
		{
			bool success = true;
			System.Windows.Forms.Cursor curs = System.Windows.Forms.Cursor.Current;
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

			Rallato.Common.Mouth.EToothPosition[] selectedPos = null;
			
			try
			{
				Console.Write("Begin SetCharting Engine");
			
				// No work is done when the requested flavor is already active.
				if (this.m_chartingEngineMode != eengine)
				{
					// Keep track of the old control in order to capture the selected tooth 
					//  positions
					Rallato.Shared.IChartEngine oldCont = this.m_chartingControl;
				
					// The image service is detached from the old chart first; ConnectImage
					// reattaches it at the end.
					if (this.m_chartingControl != null || m_ImgRefreshMsg != 0) 
					{ 
						DisconnectImage();
					}
				
					// Tell the Img module we have changed charts
				
					switch (eengine)
					{

						case Rallato.Shared.EEngineFlavor.eRallatoWindowsEngine : 
						default :
									Console.Write("Begin SetCharting EngineFlavor Linear");
							// The 2D control is created once, sized to the form at that moment.
							if (this.m_teeth2dControl == null)
							{	
								this.m_teeth2dControl = new Rallato.Chart.Engine2D.Rallato2DTeethControl();
								this.m_teeth2dControl.Height = this.Height;
								this.m_teeth2dControl.Width = this.Width;
							}
							this.m_chartingControl = this.m_teeth2dControl;
							if (oldCont != null)
							{
								selectedPos = oldCont.SelectedToothPositions;
							}
							
							if(this.m_selectedPatient != null && this.m_selectedPatient.IsValid)
							{
								this.m_chartingControl.SelectionEnabled = true;
							}
							else
							{
								this.m_chartingControl.SelectionEnabled = false;
							}
							Console.Write("End SetCharting EngineFlavor Linear");
							break;


						case Rallato.Shared.EEngineFlavor.Arch :   
							Console.Write("Begin SetCharting EngineFlavor Arch");
							// Arch and 3D share one control, created with the flavor of whichever
							// was requested first; later requests reuse it and only EngineMode
							// changes.
							if (this.m_teeth3dControl == null)
							{
								try
								{
									m_teeth3dControl = new Rallato.Chart.Engine3D.Teeth3DControl(this, Rallato.Shared.EEngineFlavor.Arch);
								}
								catch (System.Exception e)
								{
									MessageBox.Show(Properties.Resources.NoSwitch3D, Properties.Resources.PelneroDentalSystems, 
										MessageBoxButtons.OK, MessageBoxIcon.Error);
									this.m_teeth3dControl = null;
									System.Console.WriteLine("Error creating 3D engine: ", e.Message);
								}
							}

							if (this.m_teeth3dControl != null)
							{
								this.m_chartingControl = this.m_teeth3dControl;
							}
							else
							{
								// If the 3D control could not be created, the 2D control is used
								// and the recorded flavor becomes the 2D one, so a later 3D
								// request tries creation again.
								this.m_chartingControl = this.m_teeth2dControl;
								eengine = Rallato.Shared.EEngineFlavor.eRallatoWindowsEngine;
							}

							if (oldCont != null)
							{
								selectedPos = oldCont.SelectedToothPositions;
							}
							
							if(this.m_selectedPatient != null && this.m_selectedPatient.IsValid)
							{
								this.m_chartingControl.SelectionEnabled = true;
							}
							else
							{
								this.m_chartingControl.SelectionEnabled = false;
							}
							Console.Write("End SetCharting EngineFlavor Arch");
							break;

						case Rallato.Shared.EEngineFlavor.eRallato3DEngine :
							Console.Write("Begin SetCharting EngineFlavor Model");
							if (this.m_teeth3dControl == null)
							{
								try
								{
									m_teeth3dControl = new Rallato.Chart.Engine3D.Teeth3DControl(this, Rallato.Shared.EEngineFlavor.eRallato3DEngine);
								}
								catch (System.Exception e)
								{
									MessageBox.Show(Properties.Resources.NoSwitch3D, Properties.Resources.PelneroDentalSystems, 
										MessageBoxButtons.OK, MessageBoxIcon.Error);
									this.m_teeth3dControl = null;
									System.Console.WriteLine("Error creating 3D engine: ", e.Message);
								}
							}

							if (this.m_teeth3dControl != null)
							{
								this.m_chartingControl = this.m_teeth3dControl;
								// No selection in model mode
								this.m_chartingControl.SelectionEnabled = false;
							}
							else
							{
								this.m_chartingControl = this.m_teeth2dControl;
								eengine = Rallato.Shared.EEngineFlavor.eRallatoWindowsEngine;
							}
							break;
					}
					this.m_chartingEngineMode = eengine;
					m_chartingControl.EngineMode = m_chartingEngineMode;
				
					// Needs a selected patient, since the filter reads its progress items; a null
					// patient lands in the catch, and the method returns false.
					PresenterProgressFilter filter = new PresenterProgressFilter(m_selectedPatient.Progress.Items);
					m_chartingControl.Mouth = filter.MouthFilter;
					// Tooth selections are carried over from the previous control in the 2D and
					// Arch branches; the 3D branch leaves them null.
					m_chartingControl.SelectedToothPositions = selectedPos;
					ConnectImage();	
					Console.Write("End SetCharting EngineFlavor Model");
				}
			}
			catch (System.Exception e)
			{
				Console.Write("Error switching engines", e.Message, Properties.Resources.PelneroDentalSystems
					,MessageBoxButtons.OK, MessageBoxIcon.Error);
				success = false;
			}

			// The cursor is restored after both success and failure.
			Cursor.Current = curs;
			Console.Write("End SetCharting Engine");
			return success;
		}


		#endregion

		#region Form Methods
		private void PresenterMainForm_Load(object sender, EventArgs e)
		{
			// Publishes the window handle under "3dcharthandle" in the shared memory map. In show
			// mode the first item is then activated so the show starts on it, and usage tracking
			// begins.
			Shared.Nondb.MemoryMap.MMFactory.Instance.AddObject("3dcharthandle", this.Handle);
			if (m_isLaunchShowMode)
			{
				presentcontrol1.CasePresentationControl.CaseOutlineControl.SetFirstItemOnListActive(true);
			}
			Common.Tracker.Tracker.Start("Presenter", Shared.Legacy.LegacyFuncs.GetSerialNumber());
			Common.Tracker.Tracker.TrackEvent("Open");
		}

		/// <summary>
		/// Saves window settings outside show mode, then handles the current case. It may offer to
		/// print a report, and it writes the case back unless the user declined to print.
		/// </summary>
		private void CheckForPrintPrompt_OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (!PresenterMainForm.IsLaunchShowMode)
			{
				SettingsEngine.SettingsEngine.GenerateSettingFile(this,"PRESENTER", Rallato.SettingsEngine.ESettingFileType.Startup,string.Empty);
			}

			// Without a saved case (id above 0), nothing is asked or updated.
			if ( null == CurrentCase || CurrentCase.CaseId <= 0 )
			{
				return;
			}
			
			//  first see if the user wants to print the current case
			string caseOutlineFile = Rallato.Shared.Nondb.RegFuncs.GetDatabasePath() + @"pated\caseOutlineSetup.xml";
			XmlDocument doc = new XmlDocument();
			bool fileIsLoaded=false;
			bool updatePrintingPrompts=true;

			try
			{
				doc.Load(caseOutlineFile);
				fileIsLoaded=true;
			}
			catch (Exception ex)
			{
				Console.WriteLine("Error saving status on close, " + ex.Message);
				fileIsLoaded=false;
			}

			try
			{
				// PromptUserToPrint in caseOutlineSetup.xml decides; the PrintCaseUponExit app
				// setting (value 1) applies only when that file cannot be loaded. Only the exact
				// text "true" prompts.
				string ask = "false";
				if (fileIsLoaded)
				{
					XmlNodeList nodeList;
					nodeList = doc.GetElementsByTagName("PromptUserToPrint");
					if (nodeList!=null && nodeList.Count > 0)
					{
						ask = nodeList[0].InnerText;
					}
				}
				else
				{
					if (Shared.Nondb.RegFuncs.GetAppSettingsInt( "General", "PrintCaseUponExit", 0 ) == 1)
						ask = "true";
				}

				if (ask=="true")
				{
					//  ask the user
					if (System.Windows.Forms.MessageBox.Show(Properties.Resources.PrintSelectedCase, Properties.Resources.PelneroDentalSystems, System.Windows.Forms.MessageBoxButtons.YesNo)
						==System.Windows.Forms.DialogResult.Yes)
					{
						//  yes, print this report
						if (null!=CurrentCase)
						{
							// The report gets the snapshot pictures and the topic records of
							// patient-education topic items whose records load.
							ArrayList snapshotList = new ArrayList();
							foreach (Snapshot snap in this.SnapshotList)
							{
								snapshotList.Add((Bitmap)snap.Picture);
							}

							PlayerItemArray playerItemsArray = this.GetCaseOutlineControl().PlayerItems;

							ArrayList topicList = null;
							if(playerItemsArray != null && playerItemsArray.Count > 0)
							{
								topicList = new ArrayList();
								PlayerItem currentPlayerItem = null;

								for(int i = 0; i < playerItemsArray.Count; i++)
								{
									currentPlayerItem = (PlayerItem)playerItemsArray[i];

									if(currentPlayerItem!=null && currentPlayerItem.PlayerItemOrigin == EPlayerItemOrigin.PatEducation && currentPlayerItem.PlayerItemType == EPlayerItemType.Topic)
									{
										PORep.PatientEd.PETopicRecord record = new PORep.PatientEd.PETopicRecord();
										if (record.Load<PORep.PatientEd.PETopicRecord>(currentPlayerItem.TopicID))
										{
											topicList.Add(record);
										}
									}
								}
							}
							RptArchitect.TxPlanner.TreatmentCaseBiz tcBiz = new RptArchitect.TxPlanner.TreatmentCaseBiz(Common.EPelneroModule.Presenter);
							tcBiz.RunReport(m_selectedPatient, CurrentCase, snapshotList, topicList);
						}
					}
					else
					{
						// VSTS #4456: if updatePrintingPrompt -- TxCase object(s.b. variable CurrentCase) has never been
						// updated...so don't that last line of method 
						updatePrintingPrompts = false;
					}
				}

				// Runs when no prompt was shown or the user chose to print; a No answer skips the
				// case update.
				if (updatePrintingPrompts)
				{
					CurrentCase.DbUpdate();
				}
			}
			catch(Exception ex)
			{
				Console.WriteLine("Error during updating of TxCase record, " + ex.Message);
			}

			// Tracking stops only when the close has not been cancelled.
			if (!e.Cancel)
			{
				Common.Tracker.Tracker.StopTracking();
			}
		}
		#endregion

		#region ISettingEngineAware Members

		public SettingsEngine.SettingsArray GetSaveSettings()
		{
			// Saves the form position and size and the dock layout; ApplySavedSettings restores
			// the same two in the same order.
			SettingsEngine.SettingsArray settings = new SettingsEngine.SettingsArray();
			settings.AddFormInfo(this, true, true);
			settings.AddDockManagerState(this.ultraDockManager1);
			return settings;
		}

		public void ApplySavedSettings(SettingsEngine.SettingInfo info, SettingsEngine.SettingsArray settings)
		{
			settings.ApplyFormInfo(this);
			settings.ApplyDockManagerState(this.ultraDockManager1);
		}

		#endregion

		public void EnableAddMenuItemsInAllPanels(bool enable)
		{
			// The case outline is always updated; the other panes only when they exist, and the
			// Image pane only when imaging is installed.
			GetCaseOutlineControl().EnablePopupMenuItem(enable);
			if ( this.SnapshotsPanel != null )
			{
				this.SnapshotsPanel.EnableAddMenuItem(enable);
			}
			if (this.patientedu3 != null)
			{
				this.patientedu3.EnableAddMenuItem(enable);
			}
			if ( this.GetCaseOutlineControl().ImageIsInstalled && this.ImagePane != null )
			{
				this.ImagePane.EnableAddMenuItem(enable);
			}
		}

		private void mainform_Move(object sender, EventArgs e)
		{
			// Invalidates the form and all its children on every move.
			this.Invalidate(true);
		}

		private void volumeBar_Scroll(object sender, System.EventArgs e)
		{
		}

		private void ffButton_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Show mode gives "Presented for " plus the name in first-middle-last order, or
		/// "undefined". Otherwise the title holds the privacy form of the name, followed by the
		/// current case description in brackets when a case is set.
		/// </summary>
		public string GetTitleString()
		{
			if ( m_isLaunchShowMode == true )
			{
				return "Presented for " + ((GetCaseOutlineControl().Patient != null) ? GetCaseOutlineControl().Patient.Name_FML : "undefined");
			}

			string strTitle = "Pelnero Presenter - ";
			// VSTS #478 : Replaced privacy method: GetCaseOutlineControl().Patient.Name_LFM -> GetCaseOutlineControl().Patient.Name_LFMP_PRIVACY
			strTitle = strTitle + ((GetCaseOutlineControl().Patient != null) ? GetCaseOutlineControl().Patient.Name_LFMP_PRIVACY + " " : " ");
			if (null!=GetCaseOutlineControl().CurrentCase)
			{
				strTitle = strTitle + "[" + GetCaseOutlineControl().CurrentCase.Description  + "] ";
			}

			

			return strTitle;
		}
		#endregion MAIN

		#region InitializationCode

		///<summary>
		///Required designer variable.
		///</summary>
		private System.ComponentModel.IContainer components;
		private ToolTip toolTip;  
		private UltraDockManager ultraDockManager1;
		private UnpinnedTabArea _PresenterMainFormUnpinnedTabAreaLeft;
		private UnpinnedTabArea _PresenterMainFormUnpinnedTabAreaRight;
		private UnpinnedTabArea _PresenterMainFormUnpinnedTabAreaTop;
		private UnpinnedTabArea _PresenterMainFormUnpinnedTabAreaBottom;
		private AutoHideControl _PresenterMainFormAutoHideControl;
		private DockableWindow dockableWindow3;
		private DockableWindow dockableWindow4;
		private DockableWindow dockableWindow7;
		private DockableWindow dockableWindow6;
		private presentcontrol presentcontrol1;
		WindowDockingArea windowDockingArea5;
		WindowDockingArea windowDockingArea3;
		private ImageList imageList1;
		WindowDockingArea windowDockingArea8;
		/// <summary>
		/// The player control. Show-mode code reaches into its child controls by index and into its
		/// private members by reflection.
		/// </summary>
		private DradaVia.GuruG3.GuruG3 guru;
		/// <summary>
		/// Drives show-mode playback; InitializeComponent sets a 100 ms interval.
		/// </summary>
		private System.Windows.Forms.Timer LaunchShowTimer;

		/// <summary>
		/// Designer layout. Four right-docked areas each hold one pane: Case Presentation
		/// (presentcontrol1), Snapshots, Patient Education (patientedu3 inside panel2) and Image.
		/// The first three start unpinned in the auto-hide area and cannot be closed by the user;
		/// the Image pane starts closed and is keyed by IMAGEPANE_KEY. The player fills the centre,
		/// and Closing, Load, Move and the timer tick are wired here. presentcontrol1 is
		/// constructed with m_isLaunchShowMode, so that flag must already be set.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new global::System.ComponentModel.Container();
			global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(PresenterMainForm));
			Infragistics.Win.UltraWinDock.DockAreaPane dockAreaPane1 = new Infragistics.Win.UltraWinDock.DockAreaPane(Infragistics.Win.UltraWinDock.DockedLocation.DockedRight, new System.Guid("72ba53ec-41f1-4bef-b005-b3592d13e2f9"));
			Infragistics.Win.UltraWinDock.DockableControlPane dockableControlPane6 = new Infragistics.Win.UltraWinDock.DockableControlPane(new System.Guid("4775b602-84f7-4a78-bdb3-05cf32fe8206"), new System.Guid("00000000-0000-0000-0000-000000000000"), -1, new System.Guid("72ba53ec-41f1-4bef-b005-b3592d13e2f9"), -1);
			Infragistics.Win.UltraWinDock.DockAreaPane dockAreaPane2 = new Infragistics.Win.UltraWinDock.DockAreaPane(Infragistics.Win.UltraWinDock.DockedLocation.DockedRight, new System.Guid("9d016836-3bdd-4d75-b01f-443ecdc1a2f9"));
			Infragistics.Win.UltraWinDock.DockableControlPane dockableControlPane8 = new Infragistics.Win.UltraWinDock.DockableControlPane(new System.Guid("15df6da9-31b1-47c0-b0be-28a3bc797c44"), new System.Guid("00000000-0000-0000-0000-000000000000"), -1, new System.Guid("9d016836-3bdd-4d75-b01f-443ecdc1a2f9"), -1);
			Infragistics.Win.UltraWinDock.DockAreaPane dockAreaPane3 = new Infragistics.Win.UltraWinDock.DockAreaPane(Infragistics.Win.UltraWinDock.DockedLocation.DockedRight, new System.Guid("1da510af-de09-4885-9681-9fa036a2c64e"));
			Infragistics.Win.UltraWinDock.DockableControlPane dockableControlPane7 = new Infragistics.Win.UltraWinDock.DockableControlPane(new System.Guid("7b168e90-e3c4-495b-bd22-ea6d9ad0fc3a"), new System.Guid("00000000-0000-0000-0000-000000000000"), -1, new System.Guid("1da510af-de09-4885-9681-9fa036a2c64e"), -1);
			Infragistics.Win.UltraWinDock.DockAreaPane dockAreaPane4 = new Infragistics.Win.UltraWinDock.DockAreaPane(Infragistics.Win.UltraWinDock.DockedLocation.DockedRight, new System.Guid("24b3420d-a724-486d-b71f-281443f6f9f8"));
			Infragistics.Win.UltraWinDock.DockableControlPane dockableControlPane9 = new Infragistics.Win.UltraWinDock.DockableControlPane(new System.Guid("615c04f2-1323-43dd-89d9-bcc66a01ed3e"), new System.Guid("00000000-0000-0000-0000-000000000000"), -1, new System.Guid("24b3420d-a724-486d-b71f-281443f6f9f8"), -1);
			presentcontrol1 = new presentcontrol(m_isLaunchShowMode);
			SnapshotsPanel	= new Snapshots();
			panel2 = new System.Windows.Forms.Panel();
			patientedu3 = new Rallato.Controls.Presenter.patientedu();
			ImagePane = new Img.Control.ImagePane();
			ultraDockManager1 = new global::Infragistics.Win.UltraWinDock.UltraDockManager(this.components);
			_PresenterMainFormUnpinnedTabAreaLeft = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
			_PresenterMainFormUnpinnedTabAreaRight = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
			_PresenterMainFormUnpinnedTabAreaTop = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
			_PresenterMainFormUnpinnedTabAreaBottom = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
			_PresenterMainFormAutoHideControl = new Infragistics.Win.UltraWinDock.AutoHideControl();
			dockableWindow4 = new Infragistics.Win.UltraWinDock.DockableWindow();
			dockableWindow7 = new Infragistics.Win.UltraWinDock.DockableWindow();
			dockableWindow6 = new Infragistics.Win.UltraWinDock.DockableWindow();
			dockableWindow3 = new Infragistics.Win.UltraWinDock.DockableWindow();
			toolTip = new System.Windows.Forms.ToolTip(this.components);
			imageList1 = new System.Windows.Forms.ImageList(this.components);
			webBrowser1 = new Rallato.Controls.TxPresenter.PanelBControl();
			windowDockingArea5 = new Infragistics.Win.UltraWinDock.WindowDockingArea();
			windowDockingArea2 = new Infragistics.Win.UltraWinDock.WindowDockingArea();
			windowDockingArea3 = new Infragistics.Win.UltraWinDock.WindowDockingArea();
			windowDockingArea8 = new Infragistics.Win.UltraWinDock.WindowDockingArea();
			guru = new DradaVia.GuruG3.GuruG3();
			LaunchShowTimer = new System.Windows.Forms.Timer(this.components);
			this.panel2.SuspendLayout();
			((global::System.ComponentModel.ISupportInitialize)(this.ultraDockManager1)).BeginInit();
			this._PresenterMainFormAutoHideControl.SuspendLayout();
			this.dockableWindow4.SuspendLayout();
			this.dockableWindow7.SuspendLayout();
			this.dockableWindow6.SuspendLayout();
			this.dockableWindow3.SuspendLayout();
			this.windowDockingArea8.SuspendLayout();
			this.SuspendLayout();

			// 
			// presentcontrol1
			// 

			this.presentcontrol1.Location = new System.Drawing.Point(0, 20);
			this.presentcontrol1.Name = "presentcontrol1";
			this.presentcontrol1.Size = new System.Drawing.Size(369, 626);
			this.presentcontrol1.TabIndex = 12;
			// 
			// SnapshotsPanel
			// 
			this.SnapshotsPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SnapshotsPanel.BackgroundImage")));
			this.SnapshotsPanel.Location = new System.Drawing.Point(0, 20);
			this.SnapshotsPanel.Name = "SnapshotsPanel";
			this.SnapshotsPanel.PlayerItems = null;
			this.SnapshotsPanel.Size = new System.Drawing.Size(364, 626);
			this.SnapshotsPanel.TabIndex = 18;
			// 
			// panel2
			// 
			this.panel2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel2.BackgroundImage")));
			this.panel2.Controls.Add(this.patientedu3);
			this.panel2.Location = new System.Drawing.Point(0, 20);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(352, 626);
			this.panel2.TabIndex = 22;
			// 
			// patientedu3
			// 
			this.patientedu3.ControlFlavor = Rallato.Controls.Presenter.EControlFlavor.EFile;
			this.patientedu3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.patientedu3.Location = new System.Drawing.Point(0, 0);
			this.patientedu3.Name = "patientedu3";
			this.patientedu3.PlayerItems = null;
			this.patientedu3.Size = new System.Drawing.Size(352, 626);
			this.patientedu3.TabIndex = 0;
			this.patientedu3.TopicID = 1;
			// 
			// ImagePane
			// 
			this.ImagePane.EnableAddToCasePresentationOutlineButton = false;
			this.ImagePane.Location = new System.Drawing.Point(0, 25);
			this.ImagePane.Name = IMAGEPANE_KEY;
			this.ImagePane.ShowAddToCasePresentationOutlineButton = false;
			this.ImagePane.Size = new System.Drawing.Size(389, 621);
			this.ImagePane.TabIndex = 25;
			// 
			// ultraDockManager1
			// 
			this.ultraDockManager1.AnimationEnabled = false;
			this.ultraDockManager1.AnimationSpeed = Infragistics.Win.UltraWinDock.AnimationSpeed.VerySlow;
			this.ultraDockManager1.AutoHideDelay = 100;
			dockAreaPane1.ChildPaneStyle = Infragistics.Win.UltraWinDock.ChildPaneStyle.TabGroup;
			dockAreaPane1.DockedBefore = new System.Guid("9d016836-3bdd-4d75-b01f-443ecdc1a2f9");
			dockableControlPane6.Control = this.presentcontrol1;
			dockableControlPane6.FlyoutSize = new System.Drawing.Size(369, -1);
			dockableControlPane6.Key = "CasePane";
			dockableControlPane6.OriginalControlBounds = new System.Drawing.Rectangle(560, 104, 248, 272);
			dockableControlPane6.Pinned = false;
			dockableControlPane6.Settings.AllowClose = Infragistics.Win.DefaultableBoolean.False;
			dockableControlPane6.Size = new System.Drawing.Size(100, 100);
			dockableControlPane6.Text = "Case Presentation";
			dockAreaPane1.Panes.AddRange(new Infragistics.Win.UltraWinDock.DockablePaneBase[] {dockableControlPane6});
			dockAreaPane1.Size = new System.Drawing.Size(300, 584);
			dockAreaPane2.ChildPaneStyle = Infragistics.Win.UltraWinDock.ChildPaneStyle.TabGroup;
			dockAreaPane2.DockedBefore = new System.Guid("1da510af-de09-4885-9681-9fa036a2c64e");
			dockableControlPane8.Control = this.SnapshotsPanel;
			dockableControlPane8.FlyoutSize = new System.Drawing.Size(364, -1);
			dockableControlPane8.Key = "SnapshotsPane";
			dockableControlPane8.OriginalControlBounds = new System.Drawing.Rectangle(656, 264, 200, 100);
			dockableControlPane8.Pinned = false;
			dockableControlPane8.Settings.AllowClose = Infragistics.Win.DefaultableBoolean.False;
			dockableControlPane8.Size = new System.Drawing.Size(100, 100);
			dockableControlPane8.Text = "Snapshots";
			dockAreaPane2.Panes.AddRange(new Infragistics.Win.UltraWinDock.DockablePaneBase[] {dockableControlPane8});
			dockAreaPane2.Settings.AllowClose = Infragistics.Win.DefaultableBoolean.False;
			dockAreaPane2.Size = new System.Drawing.Size(211, 572);
			dockAreaPane3.ChildPaneStyle = Infragistics.Win.UltraWinDock.ChildPaneStyle.TabGroup;
			dockAreaPane3.DockedBefore = new System.Guid("24b3420d-a724-486d-b71f-281443f6f9f8");
			dockableControlPane7.Control = this.panel2;
			dockableControlPane7.FlyoutSize = new System.Drawing.Size(352, -1);
			dockableControlPane7.Key = "PatEdPane";
			dockableControlPane7.OriginalControlBounds = new System.Drawing.Rectangle(480, 264, 200, 100);
			dockableControlPane7.Pinned = false;
			dockableControlPane7.Settings.AllowClose = Infragistics.Win.DefaultableBoolean.False;
			dockableControlPane7.Size = new System.Drawing.Size(100, 100);
			dockableControlPane7.Text = "Patient Education";
			dockAreaPane3.Panes.AddRange(new Infragistics.Win.UltraWinDock.DockablePaneBase[] {dockableControlPane7});
			dockAreaPane3.Size = new System.Drawing.Size(312, 584);
			dockAreaPane4.ChildPaneStyle = Infragistics.Win.UltraWinDock.ChildPaneStyle.TabGroup;
			dockableControlPane9.Closed = true;
			dockableControlPane9.Control = this.ImagePane;
			dockableControlPane9.FlyoutSize = new System.Drawing.Size(467, -1);
			dockableControlPane9.Key = IMAGEPANE_KEY;
			dockableControlPane9.OriginalControlBounds = new System.Drawing.Rectangle(896, 296, 432, 300);
			dockableControlPane9.Size = new System.Drawing.Size(100, 100);
			dockableControlPane9.Text = "Image";
			dockAreaPane4.Panes.AddRange(new Infragistics.Win.UltraWinDock.DockablePaneBase[] {dockableControlPane9});
			dockAreaPane4.Size = new System.Drawing.Size(463, 692);
			this.ultraDockManager1.DockAreas.AddRange(new Infragistics.Win.UltraWinDock.DockAreaPane[] {
			dockAreaPane1,
			dockAreaPane2,
			dockAreaPane3,
			dockAreaPane4});
			this.ultraDockManager1.DragWindowStyle = Infragistics.Win.UltraWinDock.DragWindowStyle.Live;
			this.ultraDockManager1.HostControl = this;
			this.ultraDockManager1.ShowCloseButton = false;
			this.ultraDockManager1.WindowStyle = Infragistics.Win.UltraWinDock.WindowStyle.VS2009;
			// 
			// _PresenterMainFormUnpinnedTabAreaLeft
			// 
			this._PresenterMainFormUnpinnedTabAreaLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this._PresenterMainFormUnpinnedTabAreaLeft.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._PresenterMainFormUnpinnedTabAreaLeft.Location = new System.Drawing.Point(0, 0);
			this._PresenterMainFormUnpinnedTabAreaLeft.Name = "_PresenterMainFormUnpinnedTabAreaLeft";
			this._PresenterMainFormUnpinnedTabAreaLeft.Owner = this.ultraDockManager1;
			this._PresenterMainFormUnpinnedTabAreaLeft.Size = new System.Drawing.Size(0, 646);
			this._PresenterMainFormUnpinnedTabAreaLeft.TabIndex = 1;
			// 
			// _PresenterMainFormUnpinnedTabAreaRight
			// 
			this._PresenterMainFormUnpinnedTabAreaRight.Dock = System.Windows.Forms.DockStyle.Right;
			this._PresenterMainFormUnpinnedTabAreaRight.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._PresenterMainFormUnpinnedTabAreaRight.Location = new System.Drawing.Point(907, 0);
			this._PresenterMainFormUnpinnedTabAreaRight.Name = "_PresenterMainFormUnpinnedTabAreaRight";
			this._PresenterMainFormUnpinnedTabAreaRight.Owner = this.ultraDockManager1;
			this._PresenterMainFormUnpinnedTabAreaRight.Size = new System.Drawing.Size(21, 646);
			this._PresenterMainFormUnpinnedTabAreaRight.TabIndex = 2;
			// 
			// _PresenterMainFormUnpinnedTabAreaTop
			// 
			this._PresenterMainFormUnpinnedTabAreaTop.Dock = System.Windows.Forms.DockStyle.Top;
			this._PresenterMainFormUnpinnedTabAreaTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._PresenterMainFormUnpinnedTabAreaTop.Location = new System.Drawing.Point(0, 0);
			this._PresenterMainFormUnpinnedTabAreaTop.Name = "_PresenterMainFormUnpinnedTabAreaTop";
			this._PresenterMainFormUnpinnedTabAreaTop.Owner = this.ultraDockManager1;
			this._PresenterMainFormUnpinnedTabAreaTop.Size = new System.Drawing.Size(907, 0);
			this._PresenterMainFormUnpinnedTabAreaTop.TabIndex = 3;
			// 
			// _PresenterMainFormUnpinnedTabAreaBottom
			// 
			this._PresenterMainFormUnpinnedTabAreaBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._PresenterMainFormUnpinnedTabAreaBottom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._PresenterMainFormUnpinnedTabAreaBottom.Location = new System.Drawing.Point(0, 646);
			this._PresenterMainFormUnpinnedTabAreaBottom.Name = "_PresenterMainFormUnpinnedTabAreaBottom";
			this._PresenterMainFormUnpinnedTabAreaBottom.Owner = this.ultraDockManager1;
			this._PresenterMainFormUnpinnedTabAreaBottom.Size = new System.Drawing.Size(907, 0);
			this._PresenterMainFormUnpinnedTabAreaBottom.TabIndex = 4;
			// 
			// _PresenterMainFormAutoHideControl
			// 
			this._PresenterMainFormAutoHideControl.Controls.Add(this.dockableWindow4);
			this._PresenterMainFormAutoHideControl.Controls.Add(this.dockableWindow7);
			this._PresenterMainFormAutoHideControl.Controls.Add(this.dockableWindow6);
			this._PresenterMainFormAutoHideControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._PresenterMainFormAutoHideControl.Location = new System.Drawing.Point(550, 0);
			this._PresenterMainFormAutoHideControl.Name = "_PresenterMainFormAutoHideControl";
			this._PresenterMainFormAutoHideControl.Owner = this.ultraDockManager1;
			this._PresenterMainFormAutoHideControl.Size = new System.Drawing.Size(357, 646);
			this._PresenterMainFormAutoHideControl.TabIndex = 5;


			// 
			// dockableWindow4
			// 
			this.dockableWindow4.Controls.Add(this.presentcontrol1);
			this.dockableWindow4.Location = new System.Drawing.Point(-10000, 0);
			this.dockableWindow4.Name = "dockableWindow4";
			this.dockableWindow4.Owner = this.ultraDockManager1;
			this.dockableWindow4.Size = new System.Drawing.Size(369, 646);
			this.dockableWindow4.TabIndex = 27;
			//
			// dockableWindow7
			// 
			this.dockableWindow7.Controls.Add(this.SnapshotsPanel);
			this.dockableWindow7.Location = new System.Drawing.Point(-10000, 5);
			this.dockableWindow7.Name = "dockableWindow7";
			this.dockableWindow7.Owner = this.ultraDockManager1;
			this.dockableWindow7.Size = new System.Drawing.Size(364, 646);
			this.dockableWindow7.TabIndex = 28;
			//
			// dockableWindow6
			// 
			this.dockableWindow6.Controls.Add(this.panel2);
			this.dockableWindow6.Location = new System.Drawing.Point(-10000, 0);
			this.dockableWindow6.Name = "dockableWindow6";
			this.dockableWindow6.Owner = this.ultraDockManager1;
			this.dockableWindow6.Size = new System.Drawing.Size(352, 646);
			this.dockableWindow6.TabIndex = 29;

			// 
			// dockableWindow3
			// 
			this.dockableWindow3.Controls.Add(this.ImagePane);
			this.dockableWindow3.Location = new System.Drawing.Point(0, 5);
			this.dockableWindow3.Name = "dockableWindow3";
			this.dockableWindow3.Owner = this.ultraDockManager1;
			this.dockableWindow3.Size = new System.Drawing.Size(907, 48);
			this.dockableWindow3.TabIndex = 30;
			this.dockableWindow3.Visible = false;
			// 
			// toolTip
			// 
			this.toolTip.AutomaticDelay = 300;
			this.toolTip.AutoPopDelay = 6000;
			this.toolTip.InitialDelay = 300;
			this.toolTip.ReshowDelay = 100;
			this.toolTip.ShowAlways = true;
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "Annotate_Up");
			this.imageList1.Images.SetKeyName(1, "Annotate_Down");
			this.imageList1.Images.SetKeyName(2, "FFWD_up");
			this.imageList1.Images.SetKeyName(3, "FFWD_down");
			this.imageList1.Images.SetKeyName(4, "Next_up");
			this.imageList1.Images.SetKeyName(5, "Next_down");
			this.imageList1.Images.SetKeyName(6, "Pause_up");
			this.imageList1.Images.SetKeyName(7, "Pause_down");
			this.imageList1.Images.SetKeyName(8, "Play_up");
			this.imageList1.Images.SetKeyName(9, "Play_down");
			this.imageList1.Images.SetKeyName(10, "Prev_up");
			this.imageList1.Images.SetKeyName(11, "prev_down");
			this.imageList1.Images.SetKeyName(12, "Rew_up");
			this.imageList1.Images.SetKeyName(13, "Rew_down");
			this.imageList1.Images.SetKeyName(14, "Snapshot_up");
			this.imageList1.Images.SetKeyName(15, "Snapshot_down");
			this.imageList1.Images.SetKeyName(16, "Stop_up");
			this.imageList1.Images.SetKeyName(17, "Stop_down");
			this.imageList1.Images.SetKeyName(18, "Volume_up");
			this.imageList1.Images.SetKeyName(19, "Volume_down");
			this.imageList1.Images.SetKeyName(20, "Muted");
			// 
			// webBrowser1
			//
			this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.webBrowser1.Location = new System.Drawing.Point(0, 0);
			this.webBrowser1.Name = "webBrowser1";
			this.webBrowser1.OtherFeeScheduleName = "FEE 0";
			this.webBrowser1.Size = new System.Drawing.Size(907, 646);
			this.webBrowser1.TabIndex = 20;


			// 
			// windowDockingArea5
			// 
			this.windowDockingArea5.Dock = System.Windows.Forms.DockStyle.Right;
			this.windowDockingArea5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.windowDockingArea5.Location = new System.Drawing.Point(0, 692);
			this.windowDockingArea5.Name = "windowDockingArea5";
			this.windowDockingArea5.Owner = this.ultraDockManager1;
			this.windowDockingArea5.Size = new System.Drawing.Size(305, 584);
			this.windowDockingArea5.TabIndex = 0;
			// 
			// windowDockingArea2
			// 
			this.windowDockingArea2.Dock = System.Windows.Forms.DockStyle.Right;
			this.windowDockingArea2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.windowDockingArea2.Location = new System.Drawing.Point(644, 0);
			this.windowDockingArea2.Name = "windowDockingArea2";
			this.windowDockingArea2.Owner = this.ultraDockManager1;
			this.windowDockingArea2.Size = new System.Drawing.Size(216, 572);
			this.windowDockingArea2.TabIndex = 23;
			// 
			// windowDockingArea3
			// 
			this.windowDockingArea3.Dock = System.Windows.Forms.DockStyle.Right;
			this.windowDockingArea3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.windowDockingArea3.Location = new System.Drawing.Point(0, 593);
			this.windowDockingArea3.Name = "windowDockingArea3";
			this.windowDockingArea3.Owner = this.ultraDockManager1;
			this.windowDockingArea3.Size = new System.Drawing.Size(317, 584);
			this.windowDockingArea3.TabIndex = 0;
			this.windowDockingArea3.Visible = false;
			// 
			// windowDockingArea8
			// 
			this.windowDockingArea8.Controls.Add(this.dockableWindow3);
			this.windowDockingArea8.Dock = System.Windows.Forms.DockStyle.Right;
			this.windowDockingArea8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.windowDockingArea8.Location = new System.Drawing.Point(826, 0);
			this.windowDockingArea8.Name = "windowDockingArea8";
			this.windowDockingArea8.Owner = this.ultraDockManager1;
			this.windowDockingArea8.Size = new System.Drawing.Size(468, 692);
			this.windowDockingArea8.TabIndex = 25;

			// 
			// guru
			// 
			this.guru.Dock = System.Windows.Forms.DockStyle.Fill;
			this.guru.Location = new System.Drawing.Point(0, 0);
			this.guru.Name = "guru";
			this.guru.NextEnabled = false;
			this.guru.PreviousEnabled = false;
			this.guru.Size = new System.Drawing.Size(907, 646);
			this.guru.SnapshotEnabled = true;
			this.guru.TabIndex = 26;
			// 
			// LaunchShowTimer
			// 
			this.LaunchShowTimer.Interval = 100;
			this.LaunchShowTimer.Tick += new System.EventHandler(this.LaunchShowTimer_Tick);
			// 
			// PresenterMainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = new System.Drawing.Size(928, 646);
			this.Controls.Add(_PresenterMainFormAutoHideControl);
			this.Controls.Add(this.guru);
			this.Controls.Add(this.webBrowser1);
			this.Controls.Add(this.windowDockingArea5);
			this.Controls.Add(this.windowDockingArea2);
			this.Controls.Add(this.windowDockingArea3);
			this.Controls.Add(this.windowDockingArea8);
			this.Controls.Add(this._PresenterMainFormUnpinnedTabAreaBottom);
			this.Controls.Add(this._PresenterMainFormUnpinnedTabAreaTop);
			this.Controls.Add(this._PresenterMainFormUnpinnedTabAreaLeft);
			this.Controls.Add(this._PresenterMainFormUnpinnedTabAreaRight);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(936, 680);
			this.Name = "PresenterMainForm";
			this.Text = "Pelnero Presenter";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.CheckForPrintPrompt_OnClosing);
			this.Load += new System.EventHandler(this.PresenterMainForm_Load);
			this.Move += new System.EventHandler(this.mainform_Move);
			this.panel2.ResumeLayout(false);
			((global::System.ComponentModel.ISupportInitialize)(this.ultraDockManager1)).EndInit();
			this._PresenterMainFormAutoHideControl.ResumeLayout(false);
			this.dockableWindow4.ResumeLayout(false);
			this.dockableWindow7.ResumeLayout(false);
			this.dockableWindow6.ResumeLayout(false);
			this.dockableWindow3.ResumeLayout(false);
			this.windowDockingArea8.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Disposes the designer components container before the base form.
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
		#endregion

		/// <summary>
		/// Drops every message whose id is 516 for the whole application by returning true; all
		/// other messages pass through.
		/// </summary>
		public class FlashMessageFilter : IMessageFilter
		{
			public bool PreFilterMessage(ref Message m)
			{		
				if (m.Msg == 516)
				{
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Names twelve kinds of displayed content, from None (0) to PatientChart (11).
		/// </summary>
		private enum CurrentWindow
		{
			None = 0,
			ChartView = 1,
			ArchView = 2,
			ThreeDChart = 3,
			CaseDetails = 4,
			InsBenefit = 5,
			InformedConsent = 6,
			MediaView = 7,
			WebView = 8,
			ImageView = 9,
			SnapShot = 10,
			PatientChart = 11,
		}

		/// <summary>
		/// Child indexes inside the player, grouped by parent. BackgroundPanel is child 0 of the
		/// player; ContentPresenter (1) and VideoControlStrip (2) are its children; VideoPanel (0)
		/// sits in the content area; the buttons and ScrubBar are children of the strip. Values
		/// repeat because they index different collections, and the code above uses the raw
		/// numbers, so both must stay in step.
		/// </summary>
		private enum GuruMainControls
		{
			BackgroundPanel = 0,
			ThumbnailTray = 0,
			ContentPresenter = 1,
			VideoPanel = 0,
			VideoControlStrip = 2,
			PlayButton = 6,
			ScrubBar = 9,
			UndoButton = 0,
			TextToolButton = 1,
			EraserButton = 2,
			PenColorButton = 3,
			PenStyleButton = 4,
			RedoButton = 8,
			SnapshopButton = 10,
			PrewiousButton = 5,
			NextButton = 7,
		}
	}
}

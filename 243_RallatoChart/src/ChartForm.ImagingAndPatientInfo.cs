/*
 * Connects the chart window to the imaging service, to window messages and to patient-change
 * notifications. Imaging opens lazily: reading CanDoImaging calls OpenImage, which initializes the
 * image pane once and then lets ConnectImage hand the patient and charting engine to
 * RallatoImage.Service and subscribe its events; DisconnectImage undoes that wiring. WndProc
 * handles the refresh message id saved by ConnectImage, checks the selected patient on app
 * activation, and passes registered patient messages on to ConsumeRegisteredRALLATOMessages.
 * OnPatientInfoChanged clears or refills the toolbar, provider, tooth selection and image-count
 * state according to why the patient changed. The Do* methods check the imaging state before
 * calling the pane methods, which do not check it themselves.
 */
using Pelnero.Common.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;

using Rallato.Chart.Properties;
using Rallato.Chart.Module;
using Rallato.Common;
using Rallato.Common.Forms;
using Rallato.Controls;
using Rallato.Controls.Notation;
using Rallato.Controls.ProcCodeList;
using Rallato.POAssist;
using Rallato.POAssist.Progress;
using Rallato.Shared;
using Rallato.Shared.Forms;
using Rallato.Shared.Legacy;
using Rallato.SettingsEngine;
using Rallato.SettingsEngine.Layouts;
using Img.Control;
using Img.Image;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinDock;
using Rallato.Shared.Nondb;
using Rallato.Shared.StartupInfo;

using HealthHistoryAlerts;

namespace Rallato.Chart
{
	/// <summary>
	/// Summary description for ChartForm.
	/// </summary>
	public partial class ChartForm : Form, ILayoutMananger, ISettingEngineAware, I3rdPartyPluggable
	{
		#region INITIALIZE VIEW

		private int GetPatIdFromCommandLineArgs(ReadOnlyCollection<string> args)
		{
			// Copies the read-only collection into a plain array so the string[] overload can
			// parse the arguments.
			string[] temp = new string[args.Count];
			args.CopyTo(temp, 0);
			return GetPatIdFromCommandLineArgs(temp);
		}

		#endregion

		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// close the help file in case it's open, otherwise peaeople that
			// editted the file while the app is running won't see the changes
			//
			WinHelp(this.Handle, "WINHELP.HLP", 0x2, 0x00000000);
			// Managed components are released only on an explicit Dispose; the help-file close
			// above runs on every call.
			if (disposing)
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region WndProc

		protected override void WndProc(ref Message msg)
		{
			// m_ImgRefreshMsg holds the id that ConnectImage reads from the imaging service, and
			// DisconnectImage sets it back to 0.
			if (msg.Msg == m_ImgRefreshMsg)
			{
				if (ImageIsInitialized)
				{
					RallatoImage.Service.RefreshImages(msg.WParam, msg.LParam);
				}
			}
			else if (msg.Msg == WM_SYSCOMMAND)
			{
				// Minimizing is forced with ShowWindow, and the message still reaches base.WndProc
				// at the end.
				if (msg.WParam.ToInt32() == SC_MINIMIZE)
				{
					Rallato.Common.WinInvoke.User32.ShowWindow(this.Handle, Rallato.Common.WinInvoke.EShowWindowCommand.SW_SHOWMINIMIZED);
				}
			}
			else if (msg.Msg == WM_ACTIVATEAPP)
			{
				// Only these two statuses are acted on; any other status leaves the patient
				// untouched.
				switch (m_selectedPatient.IsStillValidPatient)
				{
					case Patient.EPatientValidStatus.NotValidPatient:
						RallatoMessageBox.Show("The current patient information is no longer valid. The patient or family may have been deleted at another workstation.\n\nThe patient will be cleared and the module may be closed.", Resources.PelneroDentalSystems,
							MessageBoxButtons.OK, MessageBoxIcon.Stop);
						// Clearing the patient raises its info-changed event, which resets the
						// chart through OnPatientInfoChanged.
						m_selectedPatient.Clear(true);
						break;
					case Patient.EPatientValidStatus.HeadOfHouseValidNo:
						RallatoMessageBox.Show("The current patient's head-of-house is no longer valid. A Family Edit may have taken place at another workstation.\n\nA Refresh will be performed. Please try again.", Resources.PelneroDentalSystems,
							MessageBoxButtons.OK, MessageBoxIcon.Stop);
						m_selectedPatient.Refresh();
						break;
				}
			}
			else if (msg.Msg == StartupInfo.RallatoCloseModulesRegisteredMsgId)
			{
				// Closes the form only when this check returns true for it.
				if (StartupInfo.DoesFormHaveModalFormUp(this))
				{
					this.Close();
				}
			}
			else
			{
				// Every branch, this one included, falls through to base.WndProc, so handled
				// messages still get default processing.
				ConsumeRegisteredRALLATOMessages(ref msg);
			}

			base.WndProc(ref msg);
		}

		private void ConsumeRegisteredRALLATOMessages(ref Message msg)
		{
		    // Each registered message carries a patient id in WParam and is ignored unless it
		    // matches the selected patient, so broadcasts about other patients do nothing here.
		    if (msg.Msg == _patientPictureMessage) {
		        if ((int)msg.WParam == m_selectedPatient.PatientId) {
		            ResetPatientPictureIcons(m_selectedPatient);
		        }
		    }
		    else if (msg.Msg == _patAlertMessage) {
		        if ((int)msg.WParam == m_selectedPatient.PatientId) {
		            m_selectedPatient.RefreshPatientAlertFlag(false); //rereads the alert flag from the database, this should be fast since its only 1 patient
		            ResetPatientAlertIcons(m_selectedPatient);
		        }
		    }
		    else if (msg.Msg == _healthHistoryMessage)
		    {
		        if ((int)msg.WParam == m_selectedPatient.PatientId)
		        {
		            // The health history is reread before the icons and the alert popup are
		            // updated, so both show the new data.
		            m_selectedPatient.RefreshHealthHistoryForPatient(false);
		            ResetMedicalAlertIcons(m_selectedPatient);
		            ShowHealthHistoryAlert();
		        }
		    }
		}
		#endregion

		#region Patient Education Button check
		private void SetupPatientEducation()
		{
			// When the product is not installed, the tool is hidden and kept out of the
			// customizer, but its Enabled state is left as it was.
			if (RallatoLauncherFuncs.IsPatientEducationInstalled())
			{
				ToolbarsManager.Tools["PatientEducationItem"].SharedProps.ShowInCustomizer = true;
				ToolbarsManager.Tools["PatientEducationItem"].SharedProps.Visible = true;
				ToolbarsManager.Tools["PatientEducationItem"].SharedProps.Enabled = true;
			}
			else
			{
				ToolbarsManager.Tools["PatientEducationItem"].SharedProps.ShowInCustomizer = false;
				ToolbarsManager.Tools["PatientEducationItem"].SharedProps.Visible = false;
			}
		}

		#endregion

		#region  -- IMAGE Patient Xray Stuff ----------------------------

		/// <summary>
		/// Returns true if image is installed.
		/// </summary>
		bool ImageIsInstalled
		{
			get
			{
				return RallatoImage.Service.ImageIsInstalled;
			}
		}

		/// <summary>
		/// Returns true if image is initialized.
		/// </summary>
		bool ImageIsInitialized
		{
			get
			{
				return RallatoImage.Service.ImageIsInitialized;
			}
		}

		internal bool CanDoImaging
		{
			get 
			{ 
				// Reading this property has a side effect: the first read can initialize and
				// connect imaging through OpenImage.
				return OpenImage(); 
			}
		}

		/// <summary>
		/// Called when the list of images selected changes. Sets up image menu items and image toolbar buttons based on
		/// the number of images.
		/// </summary>
		public void ImagesSelectedChanged(object o, int imagesSelected)
		{
			// The stored count drives which image menu items and buttons are enabled.
			m_ImagesSelected = imagesSelected;
			SetImageRelatedMenuItemState();
		}

		/// <summary>
		/// Called when the view-by-selected-teeth mode changes. Sets the checked state of the matching menu item.
		/// </summary>
		public void ViewBySelectedTeethChanged(object o, bool viewBySelectedTeeth)
		{
			InitializeCheckMenuItem("ImageViewBySelectTeethMenuItem", viewBySelectedTeeth);
		}

		// Property to keep track of the current total number of images associated with the current patient.
		int ImageCount 
		{
			get 
			{ 
				return m_ImageCount; 
			}
			set
			{
				// Every assignment refreshes the menu icons, even when the value is unchanged;
				// OnPatientInfoChanged uses this to reset the count to 0.
				m_ImageCount = value;
				SetImageRelatedMenuIcons();
			}
		}


		/// <summary>
		/// Sets up the text for the image menu item and toolbar button for the total number of images.
		/// </summary>
		public void ImageCountChanged(object o, int imageCount)
		{
			ImageCount = imageCount;
		}

		/// <summary>
		/// Returns true if the image pane is not currently displayed.
		/// </summary>
		public bool ImagePaneHidden
		{
			get 
			{
				DockablePaneBase imagePaneBase = DockManager.PaneFromKey(IMAGEPANE_KEY);

				// A pane missing from the dock manager counts as hidden.
				return imagePaneBase == null || imagePaneBase.Closed;
			}
		}

		#endregion // -- IMAGE Patient Xray Stuff ----------------------------

		#region UTILS - IMAGING
		/// <summary>
		/// Initializes the imaging object if it hasn't been opened form a
		/// previous call.
		/// </summary>
		/// <returns></returns>
		bool OpenImage()
		{
			if (ImageIsInstalled)
			{
				// Initialization runs only while the service reports the uninitialized state, so
				// later calls just report ImageIsInitialized.
				if (RallatoImage.Service.ImageIsUninitialized)	// image pane hasn't been inited yet...
				{
					ImagePane.Init();
					// ConnectImage does nothing if Init did not leave the service initialized, and
					// OpenImage then returns false.
					ConnectImage();
					if (ImageIsInitialized)
					{
						SetImageRelatedMenuItemState();
					}
				}
				return ImageIsInitialized;
			}
			else
				return false;
		}

		void ConnectImage()
		{
			if (ImageIsInitialized)
			{
				// Saving the registered message id here lets WndProc recognize refresh requests
				// from the imaging service.
				m_ImgRefreshMsg = RallatoImage.Service.ImgRefreshMsg;
				RallatoImage.Service.Patient = m_selectedPatient;
				RallatoImage.Service.Chart = _chartingEngineManager.ChartingEngine;
				// These subscriptions are removed one by one in DisconnectImage; removing a new
				// delegate works because delegates compare equal by target and method.
				_chartingEngineManager.ChartingEngine.SelectionChanged += new SelectionChangedHandler(ImageToothSelectionChanged);
				RallatoImage.Service.ImagesSelectedChanged += new RallatoImage.ImagesSelectedChangedHandler(ImagesSelectedChanged);
				RallatoImage.Service.ViewBySelectedTeethChanged += new RallatoImage.ViewBySelectedTeethChangedHandler(ViewBySelectedTeethChanged);
				// Syncs the menu check with the service's current mode, since the change event
				// only reports later changes.
				InitializeCheckMenuItem("ImageViewBySelectTeethMenuItem", RallatoImage.Service.ViewBySelectedTeeth);
			}
		}

		/// <summary>
		/// Shows the image pane if imaging is available.
		/// </summary>
		void DoShowImagePane()
		{
			if (CanDoImaging)
				ShowImagePane();
		}

		/// <summary>
		/// Force shows the image pane window.
		/// </summary>
		void ShowImagePane()
		{
			// display the patient Alert
			if (m_selectedPatient.PatientId > 0)
			{
				// The alert popup is skipped when no patient is loaded (id 0 or less).
				Rallato.Shared.Legacy.LegacyFuncs.PopupPatientAlert(this.Handle, m_selectedPatient.PatientId,
					EPatientAlertDisplayAreas.Image);
			}

			UnhideImagePane();
			ActivateImagePane();	// activates the image panel
			// Keeps the toggle item checked to match the pane; ToggleImagePane reads this state.
			InitializeCheckMenuItem("ImageToggleImagePaneMenuItem", true);
		}

		void DoHideImagePane()
		{
			if (ImageIsInitialized)
			{
				HideImagePane();
			}
		}

		void HideImagePane()
		{
			DockablePaneBase paneBase = DockManager.PaneFromKey(IMAGEPANE_KEY);
			if (paneBase != null)
			{
				// Closing the pane is what ImagePaneHidden reports as hidden.
				paneBase.Close();
				InitializeCheckMenuItem("ImageToggleImagePaneMenuItem", false);
			}
		}

		void DoUnhideImagePane(bool doAllUnhideOperations = true)
		{
			if (ImageIsInitialized)
			{
				UnhideImagePane(doAllUnhideOperations);
			}
		}

		void UnhideImagePane(bool doAllUnhideOperations = true)
		{
			if (DockManager.PaneFromKey(IMAGEPANE_KEY) != null)
			{
				// doAllUnhideOperations is passed straight to DoViewPane; it defaults to true.
				DoViewPane(IMAGEPANE_KEY, doAllUnhideOperations);
				InitializeCheckMenuItem("ImageToggleImagePaneMenuItem", true);
			}
		}

		void DoActivateImagePane()
		{
			if (ImageIsInitialized)
			{
				ActivateImagePane();
			}
		}


		void ActivateImagePane()
		{
			DockablePaneBase paneBase = DockManager.PaneFromKey(IMAGEPANE_KEY);
			if (paneBase != null)
			{
				paneBase.Activate();
			}
		}

		void DoToggleImagePane()
		{
			// Checks only that imaging is installed, not initialized; ShowImagePane goes on to
			// unhide the pane even when imaging is not initialized.
			if (ImageIsInstalled)
			{
				ToggleImagePane();
			}
		}

		/// <summary>
		/// UI toggled so we must toggle the pane.
		/// </summary>
		void ToggleImagePane()
		{
			// The tool's Checked state has already been flipped by the click, so it gives the
			// wanted pane state: checked shows, unchecked hides.
			StateButtonTool buttonTool = ToolbarsManager.Tools["ImageToggleImagePaneMenuItem"] as StateButtonTool;

			// should we show or hide on image?
			if (buttonTool.Checked)
			{
				ShowImagePane();
			}
			else
			{
				HideImagePane();
			}
		}

		#region Disconnect IMAGE

		void DisconnectImage()
		{
			if (ImageIsInitialized)
			{
				RallatoImage.Service.ImagesSelectedChanged -= new RallatoImage.ImagesSelectedChangedHandler(ImagesSelectedChanged);
				RallatoImage.Service.ViewBySelectedTeethChanged -= new RallatoImage.ViewBySelectedTeethChangedHandler(ViewBySelectedTeethChanged);
				_chartingEngineManager.ChartingEngine.SelectionChanged -= new SelectionChangedHandler(ImageToothSelectionChanged);
				// Resetting the message id and selection count stops WndProc and the menu state
				// from acting on a disconnected service.
				m_ImgRefreshMsg = 0;
				m_ImagesSelected = 0;
				RallatoImage.Service.Patient = null;
				RallatoImage.Service.Chart = null;
			}
		}

		void CloseImage()
		{
			// DisconnectImage does its own initialized check; this outer check only skips it when
			// imaging is not installed.
			if (ImageIsInstalled) // we need this guard cuz DisconnectImage may not be called yet
			{
				DisconnectImage();
			}
		}
		#endregion

		#endregion // UTIL - IMAGING

		#region USE PROVIDER and related functions

		private void DoPatObjectChangedStuff()
		{
			SetPatientRelatedMenuItemState(true);
			// Caption and tooltip both show the full display name, so a truncated caption can
			// still be read on hover.
			ToolbarsManager.Tools["PatientNameToolbarItem"].SharedProps.Caption = m_selectedPatient.Name_LFMP;
			ToolbarsManager.Tools["PatientNameToolbarItem"].SharedProps.ToolTipText = m_selectedPatient.Name_LFMP;

			Rallato.Shared.Legacy.LegacyFuncs.UpdateDdePatient(this, m_selectedPatient.PatientId, m_selectedPatient.Name_LFM);
			// Clears tooth selections so selections from the previous patient do not carry over.
			_chartingEngineManager.ClearControlToothSelections();
		}

		private void OnPatientInfoChanged(object sender, POAEventArgs e)
		{
			bool bDoProviderChangeNotification = false;
			// Layout stays suspended through all of the toolbar and menu changes below and resumes
			// once after the switch.
			this.SuspendLayout();	// turn layouts off (no muss no fuss)

			SetTitleBarText();
			SetPatientRelatedMenuIcons(m_selectedPatient);

			switch (e.Reason)
			{
				// This guarded case must stay ahead of the plain changePatient case: a change to
				// an empty or cleared patient lands here, and one to a valid patient falls to the
				// next case.
				case EInfoChangedReason.changePatient when !m_selectedPatient.IsValid:
					SetPatientRelatedMenuItemState(false);
					ToolbarsManager.Tools["PatientNameToolbarItem"].SharedProps.Caption = string.Empty;
					ToolbarsManager.Tools["PatientNameToolbarItem"].SharedProps.ToolTipText = "Patient Name";
					(ToolbarsManager.Tools["ProviderComboToolbarItem"] as ComboBoxTool).Text = string.Empty;
					// Patient id 0 with an empty name sends the "no patient" state out over DDE.
					LegacyFuncs.UpdateDdePatient(this, 0, "");
					ToolbarsManager.Tools["ProviderComboToolbarItem"].SharedProps.Enabled = false;
					PopulateChartingProviderCombo();
					m_chartUseProvider.Clear(true);

					_chartingEngineManager.ChartingEngine.SelectionChanged -= new SelectionChangedHandler(ChartingControl_SelectionChanged);
					_chartingEngineManager.ClearControlToothSelections();

					ProcCodeList.DeselectAll();

					_chartingEngineManager.ClearOdontogramGlyphs();
					// Resetting the count also refreshes the image icons through the ImageCount
					// setter.
					ImageCount = 0;
					if (ImageIsInitialized)
					{
						RallatoImage.Service.ImageCountChanged -= new RallatoImage.ImageCountChangedHandler(ImageCountChanged);
					}
					break;

				case EInfoChangedReason.changePatient:
					// The chart provider defaults to the patient's primary provider each time the
					// patient changes.
					m_chartUseProvider.Select(RallatoSysCache.Users.FindById(m_selectedPatient.PrimaryProviderId));
					ToolbarsManager.Tools["ProviderComboToolbarItem"].SharedProps.Enabled = true;

					// Neither patient-change case subscribes ChartingControl_SelectionChanged
					// again here.
					_chartingEngineManager.ChartingEngine.SelectionChanged -= new SelectionChangedHandler(ChartingControl_SelectionChanged);

					_chartingEngineManager.ClearControlToothSelections();

					ProcCodeList.DeselectAll();

					DoPatObjectChangedStuff();
					if (ImageIsInitialized)
					{
						// Image count updates are followed only while a valid patient is loaded;
						// the invalid-patient case unsubscribes.
						RallatoImage.Service.ImageCountChanged += new RallatoImage.ImageCountChangedHandler(ImageCountChanged);
					}
                    bDoProviderChangeNotification = true;
					break;

				case EInfoChangedReason.profile:
				default:
					DoPatObjectChangedStuff();
					break;
			}

			UpdatePerioPatient();
			// Dropping the cached procedure codes means they are rebuilt for the new patient
			// state.
			CachedProcCodes = new string[0];
			this.ResumeLayout(true);

			// Alerts are shown only after layout resumes, and only when a valid patient was just
			// selected.
			if (bDoProviderChangeNotification)
			{
				HealthHistoryAlerts.PopupAlertForm.LaunchAlertDlg(m_selectedPatient.PatientId, HHALERTLOCATION.PatientChart);
				Rallato.Shared.Legacy.LegacyFuncs.PopupPatientAlert(this.Handle, m_selectedPatient.PatientId, EPatientAlertDisplayAreas.PatientChart);
			}
		}

		/// <summary>
		/// Sets the title bar based on current patient or nothing if no current patient
		/// </summary>
		private void SetTitleBarText()
		{
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			builder.Append("Pelnero Patient Chart");
			// Without a valid patient the title is just the base text.
			if (m_selectedPatient.IsValid)
			{
				builder.AppendFormat(" - {0}", m_selectedPatient.Name_LFMP_Chart_PRIVACY);
				// The date range is shown only when the progress filter applies to the mouth now
				// shown. For example, with FromDate at DateTime.MinValue and ToDate set to a date,
				// the suffix reads " - for the date range ALL to <short date>"; with both at their
				// defaults, nothing is added.
				if (_chartingEngineManager.ChartingEngine.Mouth == m_progressFilter.MouthFilter)
				{
					if (m_progressFilter.FromDate != DateTime.MinValue
						|| m_progressFilter.ToDate != DateTime.MaxValue)
					{
						builder.Append(" - for the date range ");
						if (m_progressFilter.FromDate == DateTime.MinValue)
							builder.Append("ALL");
						else
							builder.Append(m_progressFilter.FromDate.ToShortDateString());

						builder.Append(" to ");

						if (m_progressFilter.ToDate == DateTime.MaxValue)
							builder.Append("ALL");
						else
							builder.Append(m_progressFilter.ToDate.ToShortDateString());
					}
				}
			}

			this.Text = builder.ToString();
		}


		private void ChartUseProvider_InfoChangedEvent(Object changedObject, POAEventArgs e)
		{
			// Unsubscribes while the toolbar is updated so that any InfoChangedEvent raised by
			// that update cannot run this handler again; it resubscribes straight after.
			m_chartUseProvider.InfoChangedEvent -= new InfoChanged(ChartUseProvider_InfoChangedEvent);
			SelectProviderInToolBar(m_chartUseProvider);
			m_chartUseProvider.InfoChangedEvent += new InfoChanged(ChartUseProvider_InfoChangedEvent);

			ExecuteProviderChangedNotification();

		}

		#endregion // USE PROVIDER and related functions
		#region ILayoutMananger Members

		private void SaveNotationState()
		{
			if (m_chartNotation != null)
			{
				// m_notationState ends up as the tool-collection index of the last checked tool
				// among view, always-view and edit, so edit wins when several are checked; it
				// stays 0 when none is checked.
				m_notationState = 0;
				int index = ToolbarsManager.Tools.IndexOf(VIEW_CHART_NOTATIONS_MENU_ITEM);

				StateButtonTool tool = (StateButtonTool)ToolbarsManager.Tools.GetItem(index);

				if (tool.Checked)
					m_notationState = index;

				index = ToolbarsManager.Tools.IndexOf(ALWAYS_VIEW_CHART_NOTATIONS_MENU_ITEM);

				if ((ToolbarsManager.Tools.GetItem(index) as StateButtonTool).Checked)
					m_notationState = index;

				index = ToolbarsManager.Tools.IndexOf(EDIT_CHART_NOTATIONS_MENU_ITEM);

				StateButtonTool editTool = (StateButtonTool)ToolbarsManager.Tools.GetItem(index);
				if (editTool.Checked)
					m_notationState = index;

				// Leaving edit mode for a valid patient turns tooth selection back on before the
				// notations are closed.
				if (editTool.Checked && m_chartNotation != null && m_selectedPatient.IsValid)
				{
					_chartingEngineManager.AllowToothSelection(true);

					CloseNotations();
				}

				// Only the edit and view tools are unchecked; the always-view tool keeps its
				// state.
				editTool.Checked = false;
				tool.Checked = false;
			}

            // The notations submenu is disabled even when no notation object exists.
            ToolbarsManager.Tools["ChartNotationsSubMenu"].SharedProps.Enabled = false;

        }


		#endregion

		#region Notations

		void UltraToolbarsManager_ToolClick(object sender, ToolClickEventArgs e)
		{
			// Every toolbar click goes through the one HandleToolbarButtonClick dispatcher.
			HandleToolbarButtonClick(e.Tool);
		}

		#endregion
    }
}

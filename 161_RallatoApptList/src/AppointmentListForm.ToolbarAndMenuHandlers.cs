using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using Rallato.Common;
using Rallato.Common.Appointment;
using Rallato.Common.Helpers;
using Rallato.Common.Interfaces.Settings;
using Rallato.ApptBook.API.HelperForms;
using Rallato.SettingsEngine;
using Rallato.PORep;
using Rallato.Shared.Forms;
using Rallato.Shared.Legacy;
using Rallato.Shared.Nondb;
using Rallato.Shared.UIPOAssist;
using Rallato.Shared.VALDETIA;
using Rallato.Rx;
using FeatuerFlipperHelper;

namespace Rallato.ApptList
{
	public partial class AppointmentListForm : Form, ISettingEngineAware
	{
		#region "Handling Button visibility"

		/// <summary>
		/// Resets every toolbar button and both menus to disabled, then rebuilds the switch-to bar,
		/// so no action stays usable for a stale selection. It runs whenever the base date changes,
		/// before the grid has reloaded.
		/// </summary>
		private void DisableToolStripItems()
		{
			toolStripEligibilityButton.Enabled = false;
			toolStripQKLetterButton.Enabled = false;
			toolStripQKLabelButton.Enabled = false;
			toolStripEmailButton.Enabled = false;
			toolStripMoreInfoButton.Enabled = false;
			toolStripPatPicButton.Enabled = false;
			toolStripPatAlertButton.Enabled = false;
			toolStripRxButton.Enabled = false;
			toolStripPinBoardButton.Enabled = false;
			toolStripBreakApptButton.Enabled = false;
			toolStripDelApptButton.Enabled = false;
			toolStripOtherApptButton.Enabled = false;
			toolStripAlertNoteButton.Enabled = false;
			toolStripVALDETIAButton1.Enabled = false;

			this.eligibilityToolStripMenuItem.Enabled = false;
            this.printRouteSlipToolStripMenuItem.Enabled = false;
			this.breakAppointmentToolStripMenuItem.Enabled = false;
			this.deleteAppointmentToolStripMenuItem.Enabled = false;
			this.moveAppointmentsToPinboardToolStripMenuItem.Enabled = false;
			this.moreInformationMenuItem.Enabled = false;
			this.otherAppointToolStripMenuItem.Enabled = false;
            this.currentPatientNewToolStripMenuItem.Enabled = false;
			this.statusToolStripMenuItem.Enabled = false;
			this.copySelectedToClipboardToolStripMenuItem.Enabled = false;

			this.breakAppointmentToolStripMenuItem1.Enabled = false;
			this.postSetCompleteToolStripMenuItem.Enabled = false;
			this.printRouteSlipToolStripMenuItem1.Enabled = false;
			this.deleteAppointmentToolStripMenuItem1.Enabled = false;
			this.moveToPinboardToolStripMenuItem1.Enabled = false;
			this.moreInformationToolStripMenuItem.Enabled = false;
			this.otherToolStripMenuItem.Enabled = false;
			this.infoForInsuranceToolStripMenuItem.Enabled = false;
			this.statusToolStripMenuItemContext.Enabled = false;
			this.sendMessageToolStripMenuItem1.Enabled = false;
			this.valdeTiaToolStripMenuItem1.Enabled = false;
			this.quickLabelsToolStripMenuItem1.Enabled = false;
			this.quickLettersToolStripMenuItem1.Enabled = false;
			this.prescriptionsToolStripMenuItem1.Enabled = false;



			BuildSwitchToBar(toolStrip1, switchToToolStripMenuItem);
		}

        /// <summary>
        /// Enables only actions that work on several appointments at once (pinboard, break, delete,
        /// status, copy). Per-patient actions stay off except for the single-row case handled
        /// below.
        /// </summary>
        private void SetToolStripItemsForMultiSelected()
        {
            toolStripEligibilityButton.Enabled = false;
			toolStripQKLetterButton.Enabled = false;
			toolStripQKLabelButton.Enabled = false;
			toolStripEmailButton.Enabled = false;
			toolStripMoreInfoButton.Enabled = false;
			toolStripPatPicButton.Enabled = false;
			toolStripPatAlertButton.Enabled = false;
			toolStripRxButton.Enabled = false;
			toolStripPinBoardButton.Enabled = true;
			toolStripBreakApptButton.Enabled = true;
			toolStripDelApptButton.Enabled = true;
			toolStripOtherApptButton.Enabled = false;
			toolStripAlertNoteButton.Enabled = false;
			toolStripVALDETIAButton1.Enabled = false;

			this.eligibilityToolStripMenuItem.Enabled = false;
            this.printRouteSlipToolStripMenuItem.Enabled = false;
			this.breakAppointmentToolStripMenuItem.Enabled = true;
			this.deleteAppointmentToolStripMenuItem.Enabled = true;
			this.moveAppointmentsToPinboardToolStripMenuItem.Enabled = true;
			this.moreInformationMenuItem.Enabled = false;
			this.otherAppointToolStripMenuItem.Enabled = false;
            this.currentPatientNewToolStripMenuItem.Enabled = false;
			this.statusToolStripMenuItem.Enabled = true;
			this.copySelectedToClipboardToolStripMenuItem.Enabled = true;


			this.breakAppointmentToolStripMenuItem1.Enabled = true;
            this.postSetCompleteToolStripMenuItem.Enabled = false;
            this.printRouteSlipToolStripMenuItem1.Enabled = false;
            this.deleteAppointmentToolStripMenuItem1.Enabled = true;
            this.moveToPinboardToolStripMenuItem1.Enabled = true;
            this.moreInformationToolStripMenuItem.Enabled = false;
            this.otherToolStripMenuItem.Enabled = false;
            this.infoForInsuranceToolStripMenuItem.Enabled = false;
            this.statusToolStripMenuItemContext.Enabled = true;
            this.sendMessageToolStripMenuItem1.Enabled = false;
            this.valdeTiaToolStripMenuItem1.Enabled = false;
            this.quickLabelsToolStripMenuItem1.Enabled = false;
            this.quickLettersToolStripMenuItem1.Enabled = false;
            this.prescriptionsToolStripMenuItem1.Enabled = false;


			// One selected row without a patient record re-enables route slip, email, more
			// information and VALDETIA, which the multi-select defaults above turned off. Two or more
			// rows never get these, because each needs a single target.
			if (_welvavelControl.SelectedObjects.Count == 1 && !((Rallato.Common.Appointment.IApptListViewRecord)_welvavelControl.SelectedObject).HasPatientRecord)
			{
                this.printRouteSlipToolStripMenuItem1.Enabled = true;
                this.printRouteSlipToolStripMenuItem.Enabled = true;

				toolStripEmailButton.Enabled = true;
				this.sendMessageToolStripMenuItem1.Enabled = true;

				toolStripMoreInfoButton.Enabled = true;
				this.moreInformationMenuItem.Enabled = true;
				this.moreInformationToolStripMenuItem.Enabled = true;

				toolStripVALDETIAButton1.Enabled = true;
				this.valdeTiaToolStripMenuItem1.Enabled = true;
			}
			// Status is enabled above for any multi-selection, then withdrawn here unless the
			// broker reports a scheduled appointment among the selection. This check must stay
			// after the defaults or it would be overwritten.
			if (!_broker.IsAScheduledAppointmentSelected())
			{
					this.statusToolStripMenuItem.Enabled = false;
					this.statusToolStripMenuItemContext.Enabled = false;
			}

			// The switch-to bar is rebuilt after the enabled states are final, so it reflects the
			// settings just made.
			BuildSwitchToBar(toolStrip1, switchToToolStripMenuItem);
        }
        #endregion


        /// <summary>
        /// An empty or null selection returns before the confirm dialog. The records are copied
        /// into a list because the confirm form and the broker both take a List of
        /// IApptListViewRecord.
        /// </summary>
        private void PinboardSelectedAppointmentsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (_welvavelControl.SelectedObjects == null || _welvavelControl.SelectedObjects.Count < 1)
            {
                return;
            }
            List<IApptListViewRecord> selectedAppointments = new List<IApptListViewRecord>();

            foreach (IApptListViewRecord record in _welvavelControl.SelectedObjects)
            {
                selectedAppointments.Add(record);
            }

            // Appointments move to the pinboard only when the user confirms. A cancel leaves the
            // list as it was.
            if (BrkDelConfirmForm.Launch(selectedAppointments, BrkDelConfirmForm.EBreakDelConfirmationType.Pinboard))
            {
                 _broker.MoveApptsToPinboard(selectedAppointments); 
            }
        }

        /// <summary>
        /// Shows a message box only; it does not change the date.
        /// </summary>
        private void ToolStripSelectDateButton_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.MessageBox.Show("Start Select Date");
        }

        #region "Toolbar Event Handling"

        /// <summary>
        /// Handler for mouse events.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStrip1_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // The customize dialog receives both the default and the current item lists. The
                // current buttons are replaced only when it returns OK.
                CustomizeToolbar ctb = new CustomizeToolbar(_apptListdefaultToolStrip1Items, _apptListcurrentToolStrip1Items);
                ctb.ShowDialog();
                if (ctb.DialogResult == DialogResult.OK)
                {
                    SetCurrentToolStrip1Buttons(ctb._currentToolStripItems);
                }
            }
        }

        /// <summary>
        /// Handler for mouse events.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStrip2_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // Same as the first toolbar, but works on the second toolbar's default and current
                // lists.
                CustomizeToolbar ctb = new CustomizeToolbar(_apptListdefaultToolStrip2Items, _apptListcurrentToolStrip2Items);
                ctb.ShowDialog();
                if (ctb.DialogResult == DialogResult.OK)
                {
                    SetCurrentToolStrip2Buttons(ctb._currentToolStripItems);
                }
            }
        }

        /// <summary>
        /// The preview pane is toggled directly on the control, so the control raises no
        /// width-change event of its own. The handler is then called by hand with the current
        /// splitter distance, so layout code sees the new width.
        /// </summary>
        private void ToolStripButtonTogglePreview_Click(object sender, EventArgs e)
        {
            // Toggle WELVAVEL preview pane
            _welvavelControl.ShowPreviewPanel = !_welvavelControl.ShowPreviewPanel;

            // Simulate a WELVAVEL event
            SplitterEventArgs SplitArgs = new SplitterEventArgs(Cursor.Position.X, Cursor.Position.Y, _welvavelControl.SplitDistance, this._welvavelControl.Location.Y);
            this.WelvavelControl_PreviewWidthChanged(this, SplitArgs);
        }
        #endregion
        /// <summary>
        /// Health history opens with "/ID0" when nothing is selected or the row has no patient
        /// record, otherwise "/ID" followed by the patient id. For example, patient 42 gives
        /// "/ID42".
        /// </summary>
        private void ToolStripHealthHistoryButton_Click(object sender, EventArgs e)
		{
			string CommandLine = "/ID";
			if (_welvavelControl.SelectedObject == null || !((IApptListViewRecord)_welvavelControl.SelectedObject).HasPatientRecord) //empty or Unscheduled appointment selected
				CommandLine += 0.ToString();
			else
				CommandLine += ((IApptListViewRecord)_welvavelControl.SelectedObject).GetPatId.ToString();

			RallatoLauncherFuncs.LaunchPelneroApp("HealthHistory.exe", CommandLine);
		}

		/// <summary>
		/// Does nothing without a selected row that has a patient record. After the notes form
		/// closes, the row is refreshed from the broker and the same appointment is reselected, so
		/// the user keeps their place.
		/// </summary>
		private void ToolStripAlertNoteButton_Click(object sender, EventArgs e)
        {   
            if(_welvavelControl.SelectedObject == null || !((IApptListViewRecord)_welvavelControl.SelectedObject).HasPatientRecord) //empty or Unscheduled appointment selected
                return;

			HealthHistoryNotesForm.Launch(_broker.GetSelectedPatientID(), _broker.GetSelectedAppointmentID());

			// The appointment id is read before UpdateSpecificAppt, which may rebuild the row, so
			// that reselection can still find it.
			int selectedApptId = _broker.GetSelectedAppointmentID();
			List<int> selectApptIds = new List<int>();
			selectApptIds.Add(selectedApptId);

			_broker.UpdateSpecificAppt((IApptListViewRecord)_welvavelControl.SelectedObject);
			ReselectSpecificItems(selectApptIds);
        }
        #region "Theme combo box logic"

        /// <summary>
        /// Handler for theme combo box.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ThemesComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            progressBarMain.Visible = true;
            ApptViewSetupTheme selectedTheme = (ApptViewSetupTheme)_themesComboBox.SelectedItem;

            if (RemoveModifiedTheme(selectedTheme))
            {
                PopulateThemesComboBox();

                // Refilling the combo box would otherwise lose the user's choice. Setting it again
                // may raise this handler once more, and then RemoveModifiedTheme finds no
                // temporary theme and returns false.
                _themesComboBox.SelectedItem = selectedTheme;   
            }
            _broker.LastTheme = selectedTheme;

            DisplayStatusLabelValues();
        }

        /// <summary>
        /// Remove a Theme previoulsy saved and pick another one based on new view selection.
        /// </summary>
        /// <param name="selectedTheme"></param>
        /// <returns></returns>
        private bool RemoveModifiedTheme(ApptViewSetupTheme selectedTheme)
        {
            bool hadModifiedTheme = false;

            // The following code deletes modified themes when the user 
            // selects a new theme.
            if (selectedTheme.ThemeType != EThemeType.Temporary && selectedTheme.ThemeType != EThemeType.ModifiedCurrent)
            {
                ApptViewSetupTheme oldSelectedTheme = (ApptViewSetupTheme)_broker.ThemeMan.GetLastTheme();
                if (oldSelectedTheme.ThemeType == EThemeType.Temporary || oldSelectedTheme.ThemeType == EThemeType.ModifiedCurrent)
                {
                    // Remove our own temporary theme prior to switching themes.
                    _broker.ThemeMan.RemoveTheme(oldSelectedTheme);
                    hadModifiedTheme = true;
                }
            }
            return hadModifiedTheme;
        }
        #endregion

        /// <summary>
        /// Handler for mouse events.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripChartButton_Click(object sender, EventArgs e)
        {
            this.SwitchTo(EPelneroModule.Chart);
        }

        /// <summary>
        /// Handler for mouse events.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripFamilyButton_Click(object sender, EventArgs e)
        {
            this.SwitchTo(EPelneroModule.FamilyFile);
        }

        /// <summary>
        /// Handler for mouse events.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripAppointmentButton_Click(object sender, EventArgs e)
        {
            this.SwitchTo(EPelneroModule.AppointmentBook);
        }

        /// <summary>
        /// Handler for mouse events.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripEdexButton_Click(object sender, EventArgs e)
        {
            this.SwitchTo(EPelneroModule.EDex);
        }

        /// <summary>
        /// Handler for mouse events.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripBridaToButton_Click(object sender, EventArgs e)
        {
            this.SwitchTo(EPelneroModule.BridaTo);
        }

        /// <summary>
        /// Handler for mouse events.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripJournalButton_Click(object sender, EventArgs e)
        {
            this.SwitchTo(EPelneroModule.OfficeJournal);
        }

        /// <summary>
        /// Handler for mouse events.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripQKLetterButton_Click(object sender, EventArgs e)
        {
            this.SwitchTo(EPelneroModule.QuickLetter);
        }

        /// <summary>
        /// Handler for mouse events.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripQKLabelButton_Click(object sender, EventArgs e)
        {
            this.SwitchTo(EPelneroModule.QuickLabels);
        }

        /// <summary>
        /// Handler for mouse events.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripRecallButton_Click(object sender, EventArgs e)
        {
            // With no selection or no patient record, the recall display opens with patient id 0.
            // Otherwise it uses the selected row's patient id.
            if (_welvavelControl.SelectedObject == null || !((IApptListViewRecord)_welvavelControl.SelectedObject).HasPatientRecord)
            {
                LegacyFuncs.CreateRecallDisplay(Handle, 0);
            }
            else
            {
                ApptListViewRecord apvr = (ApptListViewRecord)_welvavelControl.SelectedObject;
                LegacyFuncs.CreateRecallDisplay(Handle, apvr.PatientId);
            }

        }

        /// <summary>
        /// Handler for mouse events.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripEmailButton_Click(object sender, EventArgs e)
        {
            // Does nothing when no appointment is selected (id 0). A row without a patient record
            // is emailed at the address stored on the row, as a new patient. A null address shows
            // a message instead of sending.
            if (_broker.GetSelectedAppointmentID() != 0)
            {
                // When SelectedObject is null, this branch reads GetEmail from it on the next
                // line. So this path depends on a nonzero appointment id always coming with a
                // selected row.
                if (_welvavelControl.SelectedObject == null || !((IApptListViewRecord)_welvavelControl.SelectedObject).HasPatientRecord) //unscheduled appointment or unavailable record selected
                {
                    string email = ((IApptListViewRecord)_welvavelControl.SelectedObject).GetEmail;
                    if (email == null)
                        MessageBox.Show("You must set an Email Address.", "Pelnero Dental Systems");
                    else
                        PatientSendEMail.SendNewPatientEMail(email, EPelneroModule.AppointmentBook);
                }
                else
                    _broker.SendEmailToPatient();
            }
        }

        /// <summary>
        /// Handler for mouse events.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripQuestionnaireButton_Click(object sender, EventArgs e)
        {
            this.SwitchTo(EPelneroModule.PatientQuestionnaire);
        }

        /// <summary>
        /// Handler for mouse events.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripRxButton_Click(object sender, EventArgs e)
        {
            this.SwitchTo(EPelneroModule.Prescriptions);
        }

        /// <summary>
        /// Handler for mouse events.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripDocCenterButton_Click(object sender, EventArgs e)
        {
            this.SwitchTo(EPelneroModule.DocumentCenter);
        }
        /// <summary>
        /// Handler for mouse events.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripTxPlannerButton_Click(object sender, EventArgs e)
        {
            this.SwitchTo(EPelneroModule.TxPlanner);
        }

        /// <summary>
        /// Handler for mouse events.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMarketplaceButton_Click(object sender, EventArgs e)
        {
            RallatoLauncherFuncs.LaunchHelpURL(RallatoLauncherFuncs.EHelpURLType.marketplace);
        }

        /// <summary>
        /// Handler for mouse events.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripLabCaseButton_Click(object sender, EventArgs e)
        {
            this.SwitchTo(EPelneroModule.LabCaseManager);
        }

        /// <summary>
        /// Handler for mouse events.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VALDETIA1ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A lab case is created only when exactly one row is selected. The provider short name
            // and appointment date come from that row, and the second argument is passed as 0.
            string PrvdrShortName = "";
            DateTime ApptDate = DateTime.MinValue;

            if (_welvavelControl.SelectedObjects != null && _welvavelControl.SelectedObjects.Count == 1)
            {
                ApptListViewRecord Appt = (ApptListViewRecord)_welvavelControl.SelectedObject;
                PrvdrShortName = Appt.ProviderId;
                ApptDate = Appt.ApptDate;
                VALDETIALabCase.NewLabCase(_broker.GetSelectedPatientID(), 0, PrvdrShortName, ApptDate);
            }
        }

        /// <summary>
        /// Handler for mouse events.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VALDETIA2ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //launch the browse lab case
            if (_welvavelControl.SelectedObjects != null && _welvavelControl.SelectedObjects.Count == 1)
            {
                VALDETIALabCase.ViewLabCase(_broker.GetSelectedPatientID(), 0);
            }
        }

		/// <summary>
		/// Generic event handler for all launching of other applications.
		/// </summary>
		/// <param name="module">given module to switch to.</param>
		private void SwitchTo(EPelneroModule module)
        {
        	String CommandLine = string.Empty;
			
			// These two modules cannot be launched from here. The message goes to the console and
			// nothing starts.
			if (module == EPelneroModule.FixedTreatmentPlanning || module == EPelneroModule.PatientVisit)
			{
				Console.WriteLine(module.StringValue() + "Not supported as a launch function ");
				return;
			}
			else if (module == EPelneroModule.LabCaseManager)
			{
				// The browse lab case module always gets "/s". The patient id is added only when
				// an appointment is selected, for example "/s 42".
				CommandLine = "/s";
				if (module == EPelneroModule.LabCaseManager && _broker.GetSelectedAppointmentID() != 0)
					CommandLine += " " + _broker.GetSelectedPatientID().ToString();
			}
			else if (module == EPelneroModule.QuickLabels)
			{
				// Quick labels print in-process for the selected appointment and never launch an
				// executable, so the method returns whether or not anything is selected.
				if (_broker.GetSelectedAppointmentID() != 0)
				{
					LegacyFuncs.PrintQuickLabel(Handle, _broker.GetSelectedAppointmentID(), EPelneroModule.AppointmentBook);
				}
				// skip out of this function
				return;
			}
			else if (module == EPelneroModule.TxPlanner)
			{
				if (_broker.GetSelectedAppointmentID() != 0)
				{
					// Passes the patient id, this window's handle and a zero date, for example
					// "/ID42 /CHND655360 /DATE0". With no selection, the treatment planner starts
					// with an empty command line.
					CommandLine = String.Format("/ID{0} /CHND{1} /DATE0",
						_broker.GetSelectedPatientID(),
						Handle.ToString());
				}
			}
			else if (module == EPelneroModule.Chart ||
					module == EPelneroModule.FamilyFile || 
					module == EPelneroModule.Cashiering || 
					module == EPelneroModule.Ledger ||
					module == EPelneroModule.PaymentAgreementManager ||
					module == EPelneroModule.CreateInvoice ||
					module == EPelneroModule.Perio ||
					module == EPelneroModule.DocumentCenter ||
					module == EPelneroModule.PatientQuestionnaire ||
					module == EPelneroModule.BridaTo ||
					module == EPelneroModule.EDex ||
					module == EPelneroModule.QuickLetter)
			{
				// Patient-centered modules get "/ID" followed by the patient. With no selection
				// they start with no arguments, except QuickLetter, which is not launched at all.
				if (_broker.GetSelectedAppointmentID() != 0)
					CommandLine = String.Format("/ID{0}",
						_broker.GetSelectedPatientID());
				else if (module == EPelneroModule.QuickLetter)
				{
					return;
				}
			}
			else if (module == EPelneroModule.OfficeJournal)
			{
				// Journal always gets the "/K=DTXOJ" key. The patient filter " /V=id" is added
				// only when both the appointment id and the patient id are nonzero.
				CommandLine = "/K=DTXOJ";
				if(_broker.GetSelectedAppointmentID() != 0 && _broker.GetSelectedPatientID() != 0)
				    CommandLine += String.Format(" /V={0}", _broker.GetSelectedPatientID());
            }
            else if (module == EPelneroModule.AppointmentBook)
            {
                if (_broker.GetSelectedAppointmentID() != 0)
                {
                    // The appointment book opens on the selected appointment, for example
                    // "/APPTID1001". Otherwise it opens with no arguments.
                    CommandLine = String.Format("/APPTID{0}", _broker.GetSelectedAppointmentID());
                }
            }
            else if (module == EPelneroModule.Prescriptions)
            {
            	// The Rx view opens in-process here, and flow still goes on to the launcher call
            	// below with an empty command line.
            	if(_broker.GetSelectedAppointmentID() != 0)
	                RxPatView.LaunchRxPatView(_broker.GetSelectedPatientID());
            }
          	RallatoLauncherFuncs.LaunchPelneroApp(module.GetApplicationString(), CommandLine);
        }

        /// <summary>
        /// Handler for mouse events.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripPatAlertButton_Click(object sender, EventArgs e)
        {
		        LegacyFuncs.SetupPatientAlert(Handle, _broker.GetSelectedPatientID());
		}

        /// <summary>
        /// Handler for mouse events.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripPatPicButton_Click(object sender, EventArgs e)
        {
			string CommandLine = String.Empty;

			// Patient pictures open only for exactly one selected row that has a patient record.
			// Otherwise nothing starts.
			if (_welvavelControl.SelectedObjects.Count == 1 && ((IApptListViewRecord)_welvavelControl.SelectedObject).HasPatientRecord)
			{
				ApptListViewRecord appt = (ApptListViewRecord)_welvavelControl.SelectedObject;
				CommandLine = CommandLine + "/ID" + appt.PatientId.ToString();
				RallatoLauncherFuncs.LaunchPelneroApp("patpict.exe", CommandLine);
			}
		}
        /// <summary>
        /// Handler for mouse events.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMoreInfoButton_Click(object sender, EventArgs e)
        {
            // One row with a patient record opens the full patient information form. One row
            // without a record opens the new-patient form using the broker's NewPatInfo. Any other
            // selection count does nothing.
            if ((_welvavelControl.SelectedObjects.Count == 1) && ((IApptListViewRecord)_welvavelControl.SelectedObject).HasPatientRecord)
            {
                ApptListViewRecord appt = (ApptListViewRecord)_welvavelControl.SelectedObject;
                MoreInformationForm.Launch(appt.PatientId, true, true);
            }
            else if((_welvavelControl.SelectedObjects.Count == 1) && !((IApptListViewRecord)_welvavelControl.SelectedObject).HasPatientRecord)
            {
                MoreInformationNewPatientForm.Launch(_broker.NewPatInfo);
            }
        }

        /// <summary>
        /// Handler for mouse events.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripPinBoardButton_Click(object sender, EventArgs e)
        {
            if (_welvavelControl.SelectedObjects == null || _welvavelControl.SelectedObjects.Count < 1)
            {
                return;
            }
            List<IApptListViewRecord> selectedAppointments = new List<IApptListViewRecord>();

            foreach (IApptListViewRecord record in _welvavelControl.SelectedObjects)
            {
                selectedAppointments.Add(record);
            }

            if (BrkDelConfirmForm.Launch(selectedAppointments, BrkDelConfirmForm.EBreakDelConfirmationType.Pinboard))
            {
                // And then put stuff on the pin board.

                _broker.MoveApptsToPinboard(selectedAppointments); 
            }
        }

        /// <summary>
        /// Handler for mouse events.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripBreakApptButton_Click(object sender, EventArgs e)
        {
            // No empty-selection guard here, unlike the pinboard handlers. An empty list goes
            // straight to the confirm form.
            List<IApptListViewRecord> selectedAppointments = new List<IApptListViewRecord>();

            foreach (IApptListViewRecord record in _welvavelControl.SelectedObjects)
            {
                selectedAppointments.Add(record);
            }

            // prompt for break
            if (BrkDelConfirmForm.Launch(selectedAppointments, BrkDelConfirmForm.EBreakDelConfirmationType.Break))
            {
                _broker.BreakAppointments(selectedAppointments);
            }

        }

        /// <summary>
        /// Handler for mouse events.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripDelApptButton_Click(object sender, EventArgs e)
        {
            List<IApptListViewRecord> selectedAppointments = new List<IApptListViewRecord>();

            foreach (IApptListViewRecord record in _welvavelControl.SelectedObjects)
            {
                selectedAppointments.Add(record);
            }

            // prompt for delete
            if (BrkDelConfirmForm.Launch(selectedAppointments, BrkDelConfirmForm.EBreakDelConfirmationType.Delete))
            {
                _broker.DeleteAppointments(selectedAppointments);
            }
        }

        /// <summary>
        /// With exactly one row, the new appointment is made for that row's patient id, which may
        /// be 0 for a row without a record. With zero or several rows, 0 is passed. Caches are
        /// refreshed afterwards in both cases.
        /// </summary>
        private void ToolStripNewApptButton_Click(object sender, EventArgs e)
        {
            if (_welvavelControl.SelectedObjects.Count == 1)
            {
                int patId = (_welvavelControl.SelectedObject as IApptListViewRecord).GetPatId;
                _broker.AddNewAppointment(patId);
            }
            else
            {
                _broker.AddNewAppointment(0);
            }
            RefreshCaches();
        }

        /// <summary>
        /// Handler for mouse events.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripOtherApptButton_Click(object sender, EventArgs e)
        {
            // The PatientId must be set for this code to do anything, so we don't
            // need to check the event type here.
            if (_broker.GetSelectedAppointmentID() != 0)
            {
                _broker.ViewOtherAppointments(_broker.GetSelectedPatientID());
            }
            // Caches are refreshed even when nothing was selected and no view was opened.
            RefreshCaches();
        }
        /// <summary>
        /// Handler for mouse events.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripTreatmentManButton_Click(object sender, EventArgs e)
        {
            RallatoLauncherFuncs.LaunchPelneroApp("TPMan.exe", "/s");
        }

        /// <summary>
        /// Handler for mouse events.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripCopyToClipboardButton_Click(object sender, EventArgs e)
        {
            // Copy all the items.
            _welvavelControl.CopyObjectsToClipboard(null);
        }

        /// <summary>
        /// Method to call which copies the selected objects to the clipboard.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CopySelectedToClipboardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // If there are any selected copy them to the clipboard.
            if (_welvavelControl.SelectedObjects != null && _welvavelControl.SelectedObjects.Count > 0)
            {
                // Call Welvavel to copy the selected objects to the clipboard.
                _welvavelControl.CopyObjectsToClipboard(_welvavelControl.SelectedObjects);
            }
        }

        /// <summary>
        /// Handler for mouse events.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SupportKnowledgebaseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RallatoLauncherFuncs.LaunchHelpURL(RallatoLauncherFuncs.EHelpURLType.knowbase);
        }

        /// <summary>
        /// Handler for mouse events.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDemandTrainingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RallatoLauncherFuncs.LaunchHelpURL(RallatoLauncherFuncs.EHelpURLType.trainVideos);
        }

        /// <summary>
        /// Handler for mouse events.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ChatWithSupportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // When the feature flag is on, chat opens the chat executable. Otherwise it falls back
            // to the online support page.
            if (FeatureFlipperHelper.IsFeatureEnabled("PelneroChatAvailable"))
            {
                RallatoLauncherFuncs.LaunchPelneroApp("CXOneChatBot.exe", "YOUR_CHATBOT_ID Toolbar Appointments");
            }
            else
            {
                RallatoLauncherFuncs.LaunchHelpURL(RallatoLauncherFuncs.EHelpURLType.onlineSupport);
            }

        }

        /// <summary>
        /// Handler for mouse events.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RemoteAssistanceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RallatoLauncherFuncs.LaunchHelpURL(RallatoLauncherFuncs.EHelpURLType.remoteAssist);
        }

        /// <summary>
        /// Handler for mouse events.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EnhancementRequestToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RallatoLauncherFuncs.LaunchHelpURL(RallatoLauncherFuncs.EHelpURLType.enhanceRequest);
        }

        /// <summary>
        /// Handler for mouse events.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PelneroMarketplacetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RallatoLauncherFuncs.LaunchHelpURL(RallatoLauncherFuncs.EHelpURLType.marketplace);
        }

        /// <summary>
        /// Handler for mouse events.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DentalEventsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RallatoLauncherFuncs.LaunchHelpURL(RallatoLauncherFuncs.EHelpURLType.events);
        }

        /// <summary>
        /// Handler for mouse events.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AboutPelneroToolStripMenuItem_Click(object sender, EventArgs e)
        {
            HelpAboutForm.Launch(this);
        }

		/// <summary>
		/// Handler for Pelnero Guide menu.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void pelneroHelpToolStripMenuItem_Click(object sender, EventArgs e)
		{
            // Practices in the DentalTeamSolutions business region get their own help topic. All
            // others get the appointment list topic.
            if (BussinessRegionGetter.BusinessRuleRegion == EBusinessRuleRegion.DentalTeamSolutions)
            {
                ContextSensitiveHelpController.OpenHelp(HelpTopic.DTSAptReset);
            }
            else
            {
                ContextSensitiveHelpController.OpenHelp(HelpTopic.ApptListTopic);
            }
		}

        /// <summary>
        /// Handler for mouse events.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pelneroResourceCenterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RallatoLauncherFuncs.LaunchHelpURL(RallatoLauncherFuncs.EHelpURLType.resourceCenter);
        }

        #region "Date Navigation logic"

        /// <summary>
        /// Change base date to the one selected in the date picker and force a grid refresh.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToDateControl_ValueChanged(object sender, EventArgs e)
        {
            // Setting BaseDate starts the reload. The toolbar is disabled until the new rows
            // arrive and a fresh selection enables it again.
            _broker.BaseDate = _toDatePicker.Value;
            progressBarMain.Visible = true;
            this.DisableToolStripItems();
        }

        /// <summary>
        /// Go to the previous day using toDatePicker increment/decrement feature which forces refresh.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripPreviousDayButton_Click(object sender, EventArgs e)
        {
            // Changing the picker value raises ValueChanged, which sets BaseDate and starts the
            // reload. The extra disable call here repeats work that the handler also does.
            _toDatePicker.Value = _toDatePicker.Value.AddDays(-1);
            this.DisableToolStripItems();
        }

        /// <summary>
        /// Go to the nextday using toDatePicker increment/decrement feature which forces refresh.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripNextDayButton_Click(object sender, EventArgs e)
        {
            _toDatePicker.Value = _toDatePicker.Value.AddDays(1);
            this.DisableToolStripItems();
        }

        /// <summary>
        /// Go to the previous week using toDatePicker increment/decrement feature which forces refresh.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripButtonPrevWeek_Click(object sender, EventArgs e)
        {
            _toDatePicker.Value = _toDatePicker.Value.AddDays(-7);
            this.DisableToolStripItems();
        }

        /// <summary>
        /// Go to the next week using toDatePicker increment/decrement feature which forces refresh.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripButtonNextWeek_Click(object sender, EventArgs e)
        {
            _toDatePicker.Value = _toDatePicker.Value.AddDays(7);
            this.DisableToolStripItems();
        }
        #endregion

        #region "Custom Sort Routines"

        /// <summary>
        /// Method that compares the given time string array arguments.
        /// </summary>
        /// <param name="TimeStringX">The first time split into hours, minutes and AM/PM.</param>
        /// <param name="TimeStringY">The second time split into hours, minutes and AM/PM.</param>
        /// <param name="_sortOrder">The sorter order of the list.</param>
        /// <returns></returns>
        public static int ComputeTimeSortResult(string[] TimeStringX, string[] TimeStringY ,SortOrder _sortOrder)
        {
            int Result = 0;
            
            // The meridiem is compared first with an ordinal-style String.Compare, so "AM" comes
            // before "PM" whatever the hours are.
            if (TimeStringX[2] != TimeStringY[2]) // AM or PM
            {              
                Result = String.Compare(TimeStringX[2], TimeStringY[2]);
                if (_sortOrder == SortOrder.Descending)
                    Result = 0 - Result;
                return Result;
            }

            int XHourAsInt = 0;
            int YHourAsInt = 0;
            Int32.TryParse(TimeStringX[0], out XHourAsInt);
            Int32.TryParse(TimeStringY[0], out YHourAsInt);

            // We need to treat 12 AM or PM as 0 so that we have correct ordering.
            if (XHourAsInt == 12)
                XHourAsInt = 0;
            if (YHourAsInt == 12)
                YHourAsInt = 0;
            
                // First the hours
            if (XHourAsInt != YHourAsInt)
            {
                if (XHourAsInt < YHourAsInt)
                    Result = -1;
                else
                    Result = 1;
                if (_sortOrder == SortOrder.Descending)
                    Result = 0 - Result;
                return Result;
            }
            // Next the minutes
            int XMinutesAsInt = 0;
            int YMinutesAsInt = 0;
            Int32.TryParse(TimeStringX[1], out XMinutesAsInt);
            Int32.TryParse(TimeStringY[1], out YMinutesAsInt);

            if (XMinutesAsInt < YMinutesAsInt)
                Result = -1;
            else if (XMinutesAsInt > YMinutesAsInt)
                Result = 1;
            else
                Result = 0;

            if (_sortOrder == SortOrder.Descending)
                Result = 0 - Result;
            return Result;
        }
        #endregion

        #region ISettingEngineAware Members

        public SettingsArray GetSaveSettings()
        {
            SettingsArray AdditionalSettings = new SettingsArray();
            // Saves only this form's window information, using the flag values given here.
            AdditionalSettings.AddFormInfo(this, true, false);
            return AdditionalSettings;
        }

        public void ApplySavedSettings(SettingInfo info, SettingsArray settings)
        {
            settings.ApplyFormInfo(this);
        }

        #endregion

        #region "Form Closing"

		/// <summary>
		/// Generic form closed event handling.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void AppointmentList_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Window settings are written first, then the theme is saved. The two steps are
			// independent.
			SettingsEngine.SettingsEngine.GenerateSettingFile(this, CUSTFILENAME, ESettingFileType.Startup, "");

			HandleModifiedTheme();
		}

	    /// <summary>
	    /// On close, the columns as the user left them are compared with the last theme's saved
	    /// columns. Any significant difference marks the theme newtemporary and stores the new
	    /// layout. The theme is then recorded as last used and saved, so the next start restores
	    /// it. A null LastTheme skips all of this.
	    /// </summary>
	    private void HandleModifiedTheme()
	    {
		    ApptViewSetupTheme selectedTheme = _broker.LastTheme;

		    // Do some custom theme handling during shutdown.
		    if (selectedTheme != null)
		    {
						// Check to see if the users columns are different to what the current theme
						// has and mark it to be resaved.
						byte[] columnBytes = _welvavelControl.SaveState();
						byte[] originalColumnBytesAsByteArray = selectedTheme.ColumnBytes;

						if (_welvavelControl.AreThereSignificantDiffernecesInRestoreStates(columnBytes, originalColumnBytesAsByteArray))
						{
								// Marking the theme newtemporary means that on the next run,
								// choosing a permanent theme removes it through
								// RemoveModifiedTheme.
								selectedTheme.ThemeType = EThemeType.ModifiedCurrent;

								string columnString = ApptViewSetupTheme.ConvertColumnSettingsToString(columnBytes);
								selectedTheme.ColumnSettings = columnString;
								
						}

						_broker.ThemeMan.SetLastUsedTheme(selectedTheme.ThemeName, selectedTheme.ThemeType);
						_broker.ThemeMan.SaveTheme(selectedTheme, true, false);
		    }
	    }
        #endregion

        #region "Menu Handlers"

        /// <summary>
        /// This sets up the delete unscheduled appointments code.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void purgeAppointmentsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _broker.PurgeAppointments();
        }

        /// <summary>
        /// This sets up the Delete All Unscheduled Appointments code
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PurgeUnscheduledToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _broker.PurgeUnscheduledAppointments();
        }

        /// <summary>
        /// This closes the current form.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// This completes the selected procedure
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PostSetCompleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _broker.CompleteSelectedProcedure();
        }

        // Launches the Daily Huddle Report executable.
        private void PrintDailyHuddleReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Process newProcess = new Process();
            newProcess.StartInfo.FileName = "RptDailyHuddle.exe";
            newProcess.StartInfo.Arguments = "run";

            try
            {
                // The report starts only if its file passes the signature check. The wait blocks
                // the UI thread until the report process exits, and any failure is shown as a
                // message box.
                if (CertValidator.CertificateChecker.EnsureFileIsProperlySigned(newProcess.StartInfo.FileName, false))
                {
                    newProcess.Start();
                    newProcess.WaitForExit();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion
    }
}

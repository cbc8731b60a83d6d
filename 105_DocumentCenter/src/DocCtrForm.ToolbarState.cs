/*
 * Keeps the Document Center form's toolbar in step with the current filter and selected patient,
 * and starts other modules. EnableToolbarItems decides which tools are enabled from the selection,
 * then calls SetPatientRelatedMenuIcons. That method runs each patient icon reset, which picks
 * images from the _ImagesSmall and _ImagesLarge lists, and fills the PatientName tool; each reset
 * accepts a null patient and falls back to default images. ClickByEntity runs the entity or range
 * picker against the shared _filter, uses RestoreLastByState on cancel to re-check the last
 * accepted tool, then refreshes the title, the status bar (from GetStatusString) and the tree.
 * LaunchPelneroFlagExit starts an external program whose exit re-runs the Rx or questionnaire icon
 * update, and the ISettingEngineAware pair saves and restores layout and toolbar state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;

using Rallato.Common.Documents;
using Rallato.POAssist.Documents;
using Rallato.POAssist.Billing;
using Rallato.POAssist.PaymentServices;
using Rallato.Document.CommonUtils.Import;
using Rallato.Document.CommonUtils.HelperForms;
using Rallato.SettingsEngine;
using Rallato.Shared;
using Rallato.Shared.Nondb;
using Rallato.Shared.Forms;
using Rallato.Shared.Legacy;
using Rallato.Tracer.Service;
using Rallato.Common.Logging;

using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinToolbars;
using Rallato.POAssist.Billing.ThirdPartyPayments.ClaimsProcessing;
using Rallato.Document.CommonUtils;
using Rallato.POAssist.Billing.HipaaMessaging;
using Rallato.Shared.Security;
using Rallato.POAssist.Postcard;
using Rallato.POAssist.Emdeon;
using Rallato.Controls;
using Rallato.Common;
using CertValidator;
using Emdeon;
using Rallato.POAssist;
using System.Collections.Generic;
using System.Linq;

using FeatuerFlipperHelper;
using FeatuerFlipperHelper.Features;
using HealthHistoryAlerts;
using System.ComponentModel.Design;
using System.Web.UI;

namespace DocumentCenter
{
	public partial class DocCtrForm : System.Windows.Forms.Form, ISettingEngineAware
	{
		/// <summary>
		/// Updates the Rx Icons for the specified patient.
		/// </summary>
		/// <param name="updateInfo">The patient; may be null.</param>
		private void ResetRxIcons(Patient updateInfo)
		{
			// Unlike the other patient icon methods, this checks only null and HasRx, not IsValid;
			// a null patient or one without Rx gets the index 10 images.
			if ((updateInfo != null) && updateInfo.HasRx)
			{
				this.ultraToolbarsManager1.Tools["Prescriptions"].SharedProps.AppearancesSmall.Appearance.Image = this._ImagesSmall[9];
				this.ultraToolbarsManager1.Tools["Prescriptions"].SharedProps.AppearancesLarge.Appearance.Image = this._ImagesLarge[9];
			}
			else
			{
				this.ultraToolbarsManager1.Tools["Prescriptions"].SharedProps.AppearancesSmall.Appearance.Image = this._ImagesSmall[10];
				this.ultraToolbarsManager1.Tools["Prescriptions"].SharedProps.AppearancesLarge.Appearance.Image = this._ImagesLarge[10];
			}
		}

		/// <summary>
		/// Event handler for when (as a 3rd party: DRX) Rx program exits.
		/// </summary>
		private void Rx_Exited(object sender, EventArgs e)
		{
			// Runs on the UI thread because LaunchPelneroFlagExit sets the process's
			// SynchronizingObject to this form; the icon is re-read from the patient after the
			// external program closes, but only while one patient is selected.
			if (this.SinglePatientSelected)
			{
				this.ResetRxIcons(this._filter.DefaultEntity as Patient);
			}//endif: Single patient selected
		}

		/// <summary>
		/// Event handler for when (as a 3rd party: FormsManager) Forms program exits.
		/// </summary>
		private void Questionaire_Exited(object sender, EventArgs e)
		{
			// Same pattern as Rx_Exited, refreshing the questionnaire icon from the selected
			// patient once the external program has closed.
			if (this.SinglePatientSelected)
			{
				this.ResetQuestionaireIcons(this._filter.DefaultEntity as Patient);
			}//endif: Single patient selected
		}

		/// <summary>
		/// Launch a Pelnero Othe Application by name with command line
		/// arguments. The PelneroRootDir is prepended to the application filename.
		/// </summary>
		/// <param name="ExitEvent">The name of the exit handler to attach to the process.</param>
		/// <param name="a_Application">The application to launch  (e.g. apptbook.exe)</param>
		/// <param name="a_ParamString">The Application's command line parameters</param>
		/// <returns>True if the Third Party Application was successfully launched; otherwise false.</returns>
		[Obsolete(@"This is a poor way to accomplish this use Registered windows messages instead")]
		private bool LaunchPelneroFlagExit(string ExitEvent, string a_Application, string a_ParamString)
		{
			// Reads the install folder from the General/Exepath app setting, with C:\Pelnero\ as
			// the default; the null check below also covers a null return.
			string pelneroPath = RegFuncs.GetAppSettingsString("General", "Exepath", @"C:\Pelnero\");

			if (pelneroPath == null)
			{ pelneroPath = @"C:\Pelnero\"; }

			// Stays false on every failure path: an exception, a file that fails the signature
			// check, or Start returning false.
			bool bRet = false;
			try
			{
				Process LaunchProcess = new Process();
				// This is a plain concatenation, so pelneroPath must end with a backslash, as the
				// default does.
				LaunchProcess.StartInfo.FileName = pelneroPath + a_Application;
				LaunchProcess.StartInfo.Arguments = a_ParamString;
				LaunchProcess.StartInfo.WorkingDirectory = pelneroPath;
				// Exited fires only when EnableRaisingEvents is true; SynchronizingObject makes
				// the handler run on this form's thread, so it can touch toolbar tools directly.
				LaunchProcess.EnableRaisingEvents = true;
				LaunchProcess.SynchronizingObject = this;

				// Only the two handler names below are recognised; any other ExitEvent string
				// starts the program with no exit handler attached.
				switch (ExitEvent)
				{
					case "Rx_Exited": LaunchProcess.Exited += new EventHandler(Rx_Exited); break;
					case "Questionaire_Exited": LaunchProcess.Exited += new EventHandler(Questionaire_Exited); break;
				}

				// The executable is started only if its signature check passes; otherwise the
				// method returns false without any message.
				if (CertificateChecker.EnsureFileIsProperlySigned(LaunchProcess.StartInfo.FileName, false))
				{
					bRet = LaunchProcess.Start();
				}
			}
			catch (Exception ex)
			{
				// Errors go only to the console and are not shown to the user; the caller sees
				// just the false return.
				Console.WriteLine("An error occurred launching a process [" + ex.Message + "]");
			}

			return bRet;
		}

		/// <summary>
		/// Launches the 'ModuleName' pelnero module for the
		/// selected patient, if any.
		/// </summary>
		/// <param name="ModuleName">The target module name.</param>
		private void SwitchToModule(string ModuleName)
		{
			// With no single patient selected, the module is launched with empty arguments.
			string cmdLineArgs = string.Empty;

			if (this.SinglePatientSelected)
			{
				// The patient ID is appended directly after the switch constant with no separator
				// added here; the cast expects DefaultEntity to be a Patient whenever
				// SinglePatientSelected is true.
				cmdLineArgs = PATID_CMD_LINE_ARG_SWITCH + ((this._filter.DefaultEntity as Patient).PatientId);
			}

			// If apptbook.exe fails to launch, Appt.exe is tried once with the same arguments; a
			// failure of any other module, or of the fallback, is ignored.
			if (RallatoLauncherFuncs.LaunchPelneroApp(ModuleName, cmdLineArgs) == false)
			{
				if (ModuleName == @"apptbook.exe")
				{
					RallatoLauncherFuncs.LaunchPelneroApp(@"Appt.exe", cmdLineArgs);
				}
			}
		}

		/// <summary>
		/// Enables the toolbar items according to the current selection.
		/// </summary>
		private void EnableToolbarItems()
		{
			// Most patient tools follow this flag; Medical Alerts is enabled whatever the
			// selection.
			bool bEnablePatientTools = this.SinglePatientSelected;

			this.ultraToolbarsManager1.Tools["Medical Alerts"].SharedProps.Enabled = true;
			this.ultraToolbarsManager1.Tools["Patient Alerts"].SharedProps.Enabled = bEnablePatientTools;
			this.ultraToolbarsManager1.Tools["PatientPicture"].SharedProps.Enabled = bEnablePatientTools;
			// This updates the import-from-picture item whenever DefaultEntity is a Patient.
			// SetPatientRelatedMenuIcons below then calls ResetPatientPictureIcons, which updates
			// the same item again, so its final state follows the single-patient test rather than
			// this one.
			if (this._filter.DefaultEntity is Patient)
			{
				StandardAcqusitionManager patientDocumentRegistrar = (StandardAcqusitionManager)this._acquisitionManager;
				patientDocumentRegistrar.UpdateImportFromPatientPictureMenuItem(this.ultraToolbarsManager1, (Patient)this._filter.DefaultEntity);
			}
			else
			{
				StandardAcqusitionManager patientDocumentRegistrar = (StandardAcqusitionManager)this._acquisitionManager;
				patientDocumentRegistrar.UpdateImportFromPatientPictureMenuItem(this.ultraToolbarsManager1, null);
			}
			this.ultraToolbarsManager1.Tools["PatientReferral"].SharedProps.Enabled = bEnablePatientTools;
			this.ultraToolbarsManager1.Tools["MoreInfo"].SharedProps.Enabled = bEnablePatientTools;
			this.ultraToolbarsManager1.Tools["Quick Labels"].SharedProps.Enabled = bEnablePatientTools;
			this.ultraToolbarsManager1.Tools["Quick Letters"].SharedProps.Enabled = bEnablePatientTools;
			this.ultraToolbarsManager1.Tools["Prescriptions"].SharedProps.Enabled = bEnablePatientTools;
			this.ultraToolbarsManager1.Tools["Treatment Planner"].SharedProps.Enabled = bEnablePatientTools;
			// BridaTo is hidden for every region except Australia. Nothing here shows it again once
			// hidden.
			if (RallatoSysCache.Practice.BusinessRegion != EBusinessRuleRegion.Australia)
			{
				// ShowInCustomizer false also keeps the tool out of the toolbar customizer, so it
				// cannot be added back from there.
				this.ultraToolbarsManager1.Tools["BridaTo"].SharedProps.ShowInCustomizer = false;
				this.ultraToolbarsManager1.Tools["BridaTo"].SharedProps.Visible = false;
			}
			// Passing null resets every patient icon to its default image and clears the
			// PatientName tool.
			if (this.SinglePatientSelected)
			{
				this.SetPatientRelatedMenuIcons(this._filter.DefaultEntity as Patient);
			}
			else
			{
				this.SetPatientRelatedMenuIcons(null);
			}
			// Runs last so the list item matches the tree's current node count.
			this.EnablePrintDocumentListMenuItem();
		}

		/// <summary>
		/// Enables the “Print Document List” menu item in this instance.
		/// </summary>
		public void EnablePrintDocumentListMenuItem()
		{
			// Enabled only when the tree has at least one node; with an empty tree there is
			// nothing to print.
			this.ultraToolbarsManager1.Tools["Document Center List..."].SharedProps.Enabled = (0 < this.documentTreeControl1.NodeCount);
		}

		/// <summary>
		/// Refresh the Menu item (pseudo buttons) for the specified patient.</summary>
		/// <param name="updateInfo">The patient; may be null.</param>
		public void SetPatientRelatedMenuIcons(Patient updateInfo)
		{
			// The six icon resets are independent of one another and each handles a null patient,
			// so the order only matters in that they all run before the name tool is set.
			this.ResetMedicalAlertIcons(updateInfo);
			this.ResetPatientAlertIcons(updateInfo);
			this.ResetPatientPictureIcons(updateInfo);
			this.ResetReferralIcons(updateInfo);
			this.ResetRxIcons(updateInfo);
			this.ResetQuestionaireIcons(updateInfo);
			// The name tool is filled only for a non-null valid patient; Name_LFMP serves as both
			// tooltip and caption, and Enabled is set from IsValid, which is true in this branch.
			if ((updateInfo != null) && updateInfo.IsValid)
			{
				this.ultraToolbarsManager1.Tools["PatientName"].SharedProps.ToolTipText = updateInfo.Name_LFMP;
				this.ultraToolbarsManager1.Tools["PatientName"].SharedProps.Caption = updateInfo.Name_LFMP;
				this.ultraToolbarsManager1.Tools["PatientName"].SharedProps.Enabled = updateInfo.IsValid;
			}
			else
			{
				this.ultraToolbarsManager1.Tools["PatientName"].SharedProps.ToolTipText = string.Empty;
				this.ultraToolbarsManager1.Tools["PatientName"].SharedProps.Caption = string.Empty;
				this.ultraToolbarsManager1.Tools["PatientName"].SharedProps.Enabled = false;
			}
		}

		/// <summary>
		/// Update Medical Alert Icons for the specified patient.
		/// </summary>
		/// <param name="updateInfo">The patient; may be null.</param>
		public void ResetMedicalAlertIcons(Patient updateInfo)
		{
			// Three outcomes: critical health history items give index 20, other health history
			// items give 21, and no items, a null patient or an invalid one give index 1.
			if ((updateInfo != null) && updateInfo.IsValid)
			{
				if (updateInfo.HasHealthHistoryItems == true)
				{
					if (updateInfo.HasCriticalHealthHistoryItems == true)
					{
						this.ultraToolbarsManager1.Tools["Medical Alerts"].SharedProps.AppearancesLarge.Appearance.Image = this._ImagesLarge[20];
						this.ultraToolbarsManager1.Tools["Medical Alerts"].SharedProps.AppearancesSmall.Appearance.Image = this._ImagesLarge[20];
					}
					else
					{
						this.ultraToolbarsManager1.Tools["Medical Alerts"].SharedProps.AppearancesLarge.Appearance.Image = this._ImagesLarge[21];
						this.ultraToolbarsManager1.Tools["Medical Alerts"].SharedProps.AppearancesSmall.Appearance.Image = this._ImagesLarge[21];
					}
				}
				else
				{
					ultraToolbarsManager1.Tools["Medical Alerts"].SharedProps.AppearancesLarge.Appearance.Image = this._ImagesLarge[1];
					ultraToolbarsManager1.Tools["Medical Alerts"].SharedProps.AppearancesSmall.Appearance.Image = this._ImagesSmall[1];
				}
			}
			else
			{
				ultraToolbarsManager1.Tools["Medical Alerts"].SharedProps.AppearancesLarge.Appearance.Image = this._ImagesLarge[1];
				ultraToolbarsManager1.Tools["Medical Alerts"].SharedProps.AppearancesSmall.Appearance.Image = this._ImagesSmall[1];
			}
		}

		/// <summary>
		/// Updates the Patient-Alert Icons for the specified patient
		/// </summary>
		/// <param name="updateInfo">The patient; may be null.</param>
		public void ResetPatientAlertIcons(Patient updateInfo)
		{
			if ((updateInfo != null) && updateInfo.IsValid)
			{
				// Any alert value other than NoAlert selects index 2; NoAlert, null or an invalid
				// patient selects 3.
				if (updateInfo.PatientAlert != Rallato.Common.Patient.EPatientAlert.NoAlert)
				{
					this.ultraToolbarsManager1.Tools["Patient Alerts"].SharedProps.AppearancesSmall.Appearance.Image = this._ImagesSmall[2];
					this.ultraToolbarsManager1.Tools["Patient Alerts"].SharedProps.AppearancesLarge.Appearance.Image = this._ImagesLarge[2];
				}
				else
				{
					this.ultraToolbarsManager1.Tools["Patient Alerts"].SharedProps.AppearancesSmall.Appearance.Image = this._ImagesSmall[3];
					this.ultraToolbarsManager1.Tools["Patient Alerts"].SharedProps.AppearancesLarge.Appearance.Image = this._ImagesLarge[3];
				}
			}
			else
			{
				this.ultraToolbarsManager1.Tools["Patient Alerts"].SharedProps.AppearancesSmall.Appearance.Image = this._ImagesSmall[3];
				this.ultraToolbarsManager1.Tools["Patient Alerts"].SharedProps.AppearancesLarge.Appearance.Image = this._ImagesLarge[3];
			}
		}

		/// <summary>
		/// Updates the Patient-Picture Icons for the specified patient.
		/// </summary>
		/// <param name="updateInfo">The patient; may be null.</param>
		public void ResetPatientPictureIcons(Patient updateInfo)
		{
			if ((updateInfo != null) && updateInfo.IsValid)
			{
				// A 32 by 32 picture from the patient record is used for both the large and small
				// appearance; when none is returned, the index 4 images are used instead.
				System.Drawing.Image patientPictureSmall = updateInfo.GetPatientPicture(32, 32, false);
				if (patientPictureSmall != null)
				{
					this.ultraToolbarsManager1.Tools["PatientPicture"].SharedProps.AppearancesLarge.Appearance.Image = patientPictureSmall;
					this.ultraToolbarsManager1.Tools["PatientPicture"].SharedProps.AppearancesSmall.Appearance.Image = patientPictureSmall;
				}
				else
				{
					this.ultraToolbarsManager1.Tools["PatientPicture"].SharedProps.AppearancesLarge.Appearance.Image = this._ImagesLarge[4];
					this.ultraToolbarsManager1.Tools["PatientPicture"].SharedProps.AppearancesSmall.Appearance.Image = this._ImagesSmall[4];
				}
			}
			else
			{
				this.ultraToolbarsManager1.Tools["PatientPicture"].SharedProps.AppearancesLarge.Appearance.Image = this._ImagesLarge[4];
				this.ultraToolbarsManager1.Tools["PatientPicture"].SharedProps.AppearancesSmall.Appearance.Image = this._ImagesSmall[4];
			}
			// Runs on every call, including with a null patient, so the import menu item is
			// refreshed even when no picture is shown.
			StandardAcqusitionManager patientDocumentRegistrar = (StandardAcqusitionManager)this._acquisitionManager;
			patientDocumentRegistrar.UpdateImportFromPatientPictureMenuItem(this.ultraToolbarsManager1, updateInfo);
		}

		/// <summary>
		/// Updates the Referral Icons for the specified patient.
		/// </summary>
		/// <param name="updateInfo">The patient; may be null.</param>
		public void ResetReferralIcons(Patient updateInfo)
		{
			if ((updateInfo != null) && updateInfo.IsValid)
			{
				// HasReferral selects index 5; no referral, null or an invalid patient selects 6.
				if (updateInfo.HasReferral)
				{
					this.ultraToolbarsManager1.Tools["PatientReferral"].SharedProps.AppearancesSmall.Appearance.Image = this._ImagesSmall[5];
					this.ultraToolbarsManager1.Tools["PatientReferral"].SharedProps.AppearancesLarge.Appearance.Image = this._ImagesLarge[5];
				}
				else
				{
					this.ultraToolbarsManager1.Tools["PatientReferral"].SharedProps.AppearancesSmall.Appearance.Image = this._ImagesSmall[6];
					this.ultraToolbarsManager1.Tools["PatientReferral"].SharedProps.AppearancesLarge.Appearance.Image = this._ImagesLarge[6];
				}
			}
			else
			{
				this.ultraToolbarsManager1.Tools["PatientReferral"].SharedProps.AppearancesSmall.Appearance.Image = this._ImagesSmall[6];
				this.ultraToolbarsManager1.Tools["PatientReferral"].SharedProps.AppearancesLarge.Appearance.Image = this._ImagesLarge[6];
			}
		}

		/// <summary>
		/// Updates the Quesionaire Icons for the specified patient.
		/// </summary>
		/// <param name="updateInfo">The patient; may be null.</param>
		private void ResetQuestionaireIcons(Patient updateInfo)
		{
			if ((updateInfo != null) && updateInfo.IsValid)
			{
				// HasQuestionnaire selects index 7; otherwise 8, which is also the image for a
				// null or invalid patient.
				if (updateInfo.HasQuestionnaire)
				{
					this.ultraToolbarsManager1.Tools["Questionaires"].SharedProps.AppearancesSmall.Appearance.Image = this._ImagesSmall[7];
					this.ultraToolbarsManager1.Tools["Questionaires"].SharedProps.AppearancesLarge.Appearance.Image = this._ImagesLarge[7];
				}
				else
				{
					this.ultraToolbarsManager1.Tools["Questionaires"].SharedProps.AppearancesSmall.Appearance.Image = this._ImagesSmall[8];
					this.ultraToolbarsManager1.Tools["Questionaires"].SharedProps.AppearancesLarge.Appearance.Image = this._ImagesLarge[8];
				}
			}
			else
			{
				this.ultraToolbarsManager1.Tools["Questionaires"].SharedProps.AppearancesSmall.Appearance.Image = this._ImagesSmall[8];
				this.ultraToolbarsManager1.Tools["Questionaires"].SharedProps.AppearancesLarge.Appearance.Image = this._ImagesLarge[8];
			}
		}

		/// <summary>
		/// Updates the signature icons for the specified attachment or document.
		/// </summary>
		/// <param name="obj">An DCDocument or DCDocumentAttachment instance; other input will
		/// use the default icons.</param>
		public void ResetSignatureIcons(object obj)
		{
			// Only DCDocumentAttachment is tested, so a DCDocument, null or any other object gets
			// the index 17 images. For an attachment, a locked parent document gives 17 if signed
			// or 18 if not, and an unlocked document gives 19.
			if (obj is DCDocumentAttachment)
			{
				if ((obj as DCDocumentAttachment).Document.IsLocked == true)
				{
					if ((obj as DCDocumentAttachment).IsSigned == true)
					{
						this.ultraToolbarsManager1.Tools["Sign Document..."].SharedProps.AppearancesSmall.Appearance.Image = this._ImagesSmall[17];
						this.ultraToolbarsManager1.Tools["Sign Document..."].SharedProps.AppearancesLarge.Appearance.Image = this._ImagesLarge[17];
					}
					else
					{
						this.ultraToolbarsManager1.Tools["Sign Document..."].SharedProps.AppearancesSmall.Appearance.Image = this._ImagesSmall[18];
						this.ultraToolbarsManager1.Tools["Sign Document..."].SharedProps.AppearancesLarge.Appearance.Image = this._ImagesLarge[18];
					}
				}
				else
				{
					this.ultraToolbarsManager1.Tools["Sign Document..."].SharedProps.AppearancesSmall.Appearance.Image = this._ImagesSmall[19];
					this.ultraToolbarsManager1.Tools["Sign Document..."].SharedProps.AppearancesLarge.Appearance.Image = this._ImagesLarge[19];
				}
			}
			else
			{
				this.ultraToolbarsManager1.Tools["Sign Document..."].SharedProps.AppearancesSmall.Appearance.Image = this._ImagesSmall[17];
				this.ultraToolbarsManager1.Tools["Sign Document..."].SharedProps.AppearancesLarge.Appearance.Image = this._ImagesLarge[17];
			}
		}

		/// <summary>
		/// These status strings describe the useful characteristics
		/// of the Document Center state, as held by the current filter.
		/// </summary>
		private string GetStatusString()
		{
			// Returns an empty string when no filter is set.
			string returnString = string.Empty;

			if (this._filter != null)
			{
				// True only for ByRange with both name bounds empty, a range with no limits, which
				// is shown as All ...; every other mode yields false.
				bool isRangeActive = ((this._filter.Mode == EFilterMode.ByRange) &&
									  (string.IsNullOrEmpty(this._filter.BeginNameRange) &&
									   string.IsNullOrEmpty(this._filter.EndNameRange)));

				// Filter types with no case here add no prefix, and the " - " separator before the
				// dates is then skipped.
				switch (this._filter.FilterType)
				{
					case EAttachmentEntityType.Patient:
						{
							// For patients an unbounded range is tested first, then ByFamily;
							// every other mode, including a bounded range, reads By Patient.
							if (isRangeActive == true)
							{ returnString += @"All Patients"; }
							else if (this._filter.Mode == EFilterMode.ByFamily)
							{ returnString += @"By Family"; }
							else
							{ returnString += @"By Patient"; }
							break;
						}
					case EAttachmentEntityType.Provider:
						{
							if (isRangeActive == true)
							{ returnString += @"All Provider/Staff"; }
							else
							{ returnString += @"By Provider/Staff"; }
							break;
						}
					case EAttachmentEntityType.Employer:
						{
							if (isRangeActive == true)
							{ returnString += @"All Employers"; }
							else
							{ returnString += @"By Employer"; }
							break;
						}
					case EAttachmentEntityType.ByReferral:
						{
							if (isRangeActive == true)
							{ returnString += @"All Referred BY"; }
							else
							{ returnString += @"By Referred BY"; }
							break;
						}
					case EAttachmentEntityType.ToReferral:
						{
							if (isRangeActive == true)
							{ returnString += @"All Referred TO"; }
							else
							{ returnString += @"By Referred TO"; }
							break;
						}
					case EAttachmentEntityType.DentalCarrier:
						{
							if (isRangeActive == true)
							{ returnString += @"All Dental Insurance"; }
							else
							{ returnString += @"By Dental Insurance"; }
							break;
						}
					case EAttachmentEntityType.MedicalCarrier:
						{
							if (isRangeActive == true)
							{ returnString += @"All Medical Insurance"; }
							else
							{ returnString += @"By Medical Insurance"; }
							break;
						}
				}

				// Show applicable patient view ranges
				if ((isRangeActive == false) && (this._filter.Mode == EFilterMode.ByRange))
				{
					// Appended only for a bounded range. Example: a Patient filter, ByRange,
					// BeginNameRange A, EndNameRange M, open dates and all categories gives By
					// Patient: A to M - All Dates - All Types. If only one bound is set, the other
					// shows as empty text.
					returnString += (": " + this._filter.BeginNameRange + " to " + this._filter.EndNameRange);
				}

				// Add Dates to returnString
				if (0 < returnString.Length)
				{ returnString += @" - "; }

				// Dates are compared by day; a FromDate at DateTime.MinValue or a ToDate at
				// DateTime.MaxValue counts as an open end and is shown as All Dates or <All> on
				// that side.
				if (this._filter.FromDate.Date <= System.DateTime.MinValue.Date)
				{
					if (this._filter.ToDate.Date >= System.DateTime.MaxValue.Date)
					{ returnString += "All Dates"; }
					else
					{ returnString += ("<All> to " + this._filter.ToDate.Date.ToShortDateString()); }
				}
				else if (System.DateTime.MaxValue.Date <= this._filter.ToDate.Date)
				{ returnString += (this._filter.FromDate.Date.ToShortDateString() + " to <All>"); }
				else
				{ returnString += (this._filter.FromDate.Date.ToShortDateString() + " to " + this._filter.ToDate.Date.ToShortDateString()); }

				// Only the counts are compared: if the filter holds as many categories as the
				// manager, All Types is shown without checking which ones.
				if (this._filter.Categories.Length == _filter.Manager.Categories.Length)
				{ returnString += " - All Types"; }
				else
				{ returnString += " - Selected Types"; }

				// Any additional attachment type other than None adds this suffix.
				if (this._filter.AdditionalAttachmentsTypes != EAdditionalPatientAttachmentTypes.None)
				{ returnString += " - Includes Documents Attached"; }
			}// end if filter is non-null

			return returnString;
		}

		/// <summary>
		/// Launch More Information for the DC.
		/// </summary>
		public void LaunchMoreInfo()
		{
			// Does nothing unless one patient is selected.
			if (this.SinglePatientSelected)
			{
				int iPatID = ((Patient)this._filter.DefaultEntity).PatientId;
				// A positive return is taken as a patient ID; zero or a negative value means no
				// change.
				int iReturnID = MoreInformationForm.Launch(iPatID, true, true);
				if (iReturnID > 0)
				{
					// The filter's default entity is switched only if the returned ID loads a
					// valid patient.
					IDocumentAttachmentEntity entity = new Patient(iReturnID);
					if (entity.IsValid)
						this._filter.DefaultEntity = entity;
				}
			}
		}

		/// <summary>
		/// Lets the user select the entity (or range) to show documents for.
		/// </summary>
		private void ClickByEntity(bool enableFamily, EAttachmentEntityType tool, string toolName)
		{
			// Stays false if the picker form is cancelled or fails.
			bool result = false;
			// restored if the request is cancelled
			EFilterMode oSceneMode = this._filter.Mode;

			// Entity request is initially "Show All" by default
			this._filter.Mode = EFilterMode.All;

			// do entity specific management of the data filter:
			this.EnableFamily(enableFamily);
			// Checks the chosen By tool; _ByOption then records which entity type the pickers work
			// on.
			this.KeepChecked(toolName);
			this._ByOption = tool;

			// Mode was set to All just above, so this branch is taken only if a call in between
			// changed it. Otherwise SelectEntityForm receives the filter by ref and may replace
			// the _filter instance.
			if (this._filter.Mode == EFilterMode.ByRange)
			{
				this._filter.FilterType = this._ByOption;
				result = RangeSetupForm.Launch(this._filter);
			}
			else
			{
				result = SelectEntityForm.Launch(ref this._filter, this._ByOption);
			}


			// On cancel the saved mode comes back. If that mode is All, the method returns at once
			// and skips the title, status bar and tree refresh at the end; otherwise
			// RestoreLastByState re-checks the tool for the last accepted entity type.
			if (result == false)
			{
				// Restore scene in case of a failure or user cancel
				this._filter.Mode = oSceneMode;

				// Exit condition
				if (this._filter.Mode == EFilterMode.All) return;

				// set the change in _filter.*
				this.RestoreLastByState();
			}
			else
			{
				// Recorded only on success, so RestoreLastByState goes back to the last accepted
				// type, not the one just cancelled.
				this._elastType = tool;		// need to save the type to restore in case of range cancel.
				// For non-patient filter types this is null; the condition below tests FilterType
				// before reading IsValid.
				Patient oPatient = this._filter.DefaultEntity as Patient;
				(this.ultraToolbarsManager1.Tools["View Single Unit"] as StateButtonTool).Checked = true;

				// Only popup the alerts for a single valid patient.
				if ((this._filter.Mode == EFilterMode.All) && (this._filter.FilterType == EAttachmentEntityType.Patient) && oPatient.IsValid)
				{
					// The patient goes to the legacy DDE link first; the health history alert
					// dialog and the patient alert popup are then shown for the Document Center
					// location.
					LegacyFuncs.UpdateDdePatient(this, oPatient.PatientId, oPatient.Name_LFM);

					PopupAlertForm.LaunchAlertDlg(((Patient)this._filter.DefaultEntity).PatientId,
						HHALERTLOCATION.DocumentCenter);

					LegacyFuncs.PopupPatientAlert(this.Handle,
						((Patient)this._filter.DefaultEntity).PatientId,
						EPatientAlertDisplayAreas.DocumentCenter
						);
				}
			}
			// Even in user-cancel instances the user interface must settle back to a known good state.

			// Update filter-change display changes in the DocDoc.
			bool nodesExist = (this.documentTreeControl1.NodeCount > 0);
			(this.ultraToolbarsManager1.Tools["Document Center List..."] as ButtonTool).SharedProps.Enabled = nodesExist;
			// Title and status bar are rebuilt from the filter after a successful pick and after a
			// cancel that restored a mode other than All.
			this.Text = "Pelnero Document Center - " + this._filter.FilterDescription;
			this.ultraStatusBar1.Text = this.GetStatusString();
			// _treeViewToExpand decides whether the refreshed tree opens fully expanded or
			// collapsed.
			if (_treeViewToExpand)
			{
				this.documentTreeControl1.ExpandAll();
			}
			else
			{
				this.documentTreeControl1.ColapseAll();
			}
		}

		/// <summary>
		/// Updates the UI state (tools) to match the prior filter state.
		/// </summary>
		private void RestoreLastByState()
		{
			// _elastType holds the last accepted entity type, set in ClickByEntity on success.
			this._ByOption = this._elastType;
			switch (this._elastType)
			{
				// Tool keys must match the toolbar definitions exactly, including the trailing
				// ellipsis that some of them carry, because KeepChecked works by name.
				case EAttachmentEntityType.Patient: this.KeepChecked("By Patient..."); break;
				case EAttachmentEntityType.Provider: this.KeepChecked("By Provider"); break;
				case EAttachmentEntityType.Employer: this.KeepChecked("By Employer"); break;
				case EAttachmentEntityType.DentalCarrier: this.KeepChecked("By Dental Insurance..."); break;
				case EAttachmentEntityType.MedicalCarrier: this.KeepChecked("By Medical Insurance"); break;
				case EAttachmentEntityType.ByReferral: this.KeepChecked("By Referred By"); break;
				case EAttachmentEntityType.ToReferral: this.KeepChecked("By Referred To..."); break;
				case EAttachmentEntityType.Invalid:
				case EAttachmentEntityType.Unfiled: throw new NotImplementedException("Need to switch back to _elastType");
			}
		}

		#region ISettingEngineAware Members

		/// <summary>
		/// Builds a new settings array on each call: form and toolbar layout, plus four keyed items
		/// for the preview pane collapse, splitContainer2's splitter distance, the page thumbnails
		/// bar and the empty-entity listing.
		/// </summary>
		public SettingsArray GetSaveSettings()
		{
			SettingsArray settings = new SettingsArray();
			settings.AddFormInfo(this, true, true);
			settings.AddUtlraToolbarMananger(this.ultraToolbarsManager1);
			settings.AddItem(COLLAPSEPREVIEW_KEY, this.splitContainer1.Panel2Collapsed, false);
			// The splitter distance is saved as at least 20: a distance of 5 is stored as 20,
			// while 150 is stored unchanged.
			settings.AddItem(NOTEHEIGHT_KEY, Math.Max(this.splitContainer2.SplitterDistance, 20), false);
			settings.AddItem(SHOWPAGEPREVIEW_KEY, this.documentViewControl1.ShowPagesBar, false);
			settings.AddItem(SHOWEMPTYENTITIES, this.documentTreeControl1.ShowEmptyEntities, false);
			return settings;
		}

		/// <summary>
		/// Form and toolbar layout are applied first; each keyed item is then applied only if
		/// TryGetItem finds it, so a missing key leaves that part of the form as it is.
		/// </summary>
		public void ApplySavedSettings(SettingInfo info, SettingsArray settings)
		{
			settings.ApplyFormInfo(this);
			settings.ApplyUtlraToolbarMananger(info, this.ultraToolbarsManager1);

			bool collapsePreviePane = false;
			if (settings.TryGetItem(COLLAPSEPREVIEW_KEY, ref collapsePreviePane))
			{
				this.CollapseExpandPreviewPane(collapsePreviePane);
			}

			int sc2Distance = 0;
			// The stored value is applied as is; values written by GetSaveSettings are never below
			// 20.
			if (settings.TryGetItem(NOTEHEIGHT_KEY, ref sc2Distance))
			{
				this.splitContainer2.SplitterDistance = sc2Distance;
			}

			bool showPages = false;
			// The page bar and empty-entity options are restored by checking their toolbar state
			// buttons, not by setting the control properties that GetSaveSettings read.
			if (settings.TryGetItem(SHOWPAGEPREVIEW_KEY, ref showPages))
			{
				(this.ultraToolbarsManager1.Tools["Show Thumbnails in Preview"] as StateButtonTool).Checked = showPages;
			}

			bool swit = false;
			if (settings.TryGetItem(SHOWEMPTYENTITIES, ref swit))
			{
				(this.ultraToolbarsManager1.Tools["List Items without Attachments"] as StateButtonTool).Checked = swit;
			}
		}

		#endregion
	}
}

// Module1's functions that do not compile yet, moved here unchanged from Module1.cs and kept out of
// the build (interop.csproj); each names its first build error, the gap that a later build fills.
#define DEBUG

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;

internal partial class Module1
{
	// gap: CS0234: The type or namespace name ProcedureUILogicUnitOfWork does not exist in the namespace Rallato.Shared.UIPOAssist (are you missing an assembly reference?)
	internal unsafe static int LaunchCompleteAppointmentProcedures(int apptId, sbyte *szJson)
	{
		string json = new string(szJson);
		if (Rallato.Shared.UIPOAssist.ProcedureUILogicUnitOfWork.CompleteApptRecProcedures(apptId, json))
		{
			return 1;
		}
		return 0;
	}

	// gap: CS0234: The type or namespace name ProcedureUILogicUnitOfWork does not exist in the namespace Rallato.Shared.UIPOAssist (are you missing an assembly reference?)
	internal unsafe static int SetTxComplete(PROCEDURE* procedureRecord, int patientId)
	{
		if (Rallato.Shared.UIPOAssist.ProcedureUILogicUnitOfWork.SetTxComplete(ProcedureCompleteHelperWrapper.ParseProcedureRecord(procedureRecord, patientId)))
		{
			return 1;
		}
		return 0;
	}

	// gap: CS0103: The name ProcedureCompleteHelperWrapper does not exist in the current context
	internal unsafe static int CreateNewProcedures(void* recordsToSave, int recordCount, int referralIdNumType, sbyte *szReferralIdNumber)
	{
		Console.WriteLine("[T]CreateNewProcedures called to generate procedures");
		int result = 0;
		// A zero or negative count skips all work and returns 0, and no unit of work is called.
		if (recordCount > 0)
		{
			List<Rallato.POAssist.Progress.Items.ProcedureContainer> list = new List<Rallato.POAssist.Progress.Items.ProcedureContainer>();
			int created = 0;
			if (0 < recordCount)
			{
				int remaining = recordCount;
				void* ptr = recordsToSave;
				// Native records sit back to back with a fixed stride of 186 bytes. The pointer
				// moves forward before the current record is parsed, so each pass reads exactly
				// one record.
				do
				{
					PROCEDURE* procedureRecord = (PROCEDURE*)ptr;
					ptr = (void*)((byte*)ptr + 186);
					// The int at byte offset 13 of each record is passed where
					// ParseProcedureRecord takes the patient id, so every record carries its own
					// patient.
					Rallato.POAssist.Progress.Items.ProcedureContainer procedureContainer = ProcedureCompleteHelperWrapper.ParseProcedureRecord(procedureRecord, *(int*)((byte*)procedureRecord + 13));
					// Each created procedure is marked with the override flag before the whole
					// list is handed over in a single CreateProcedures call.
					procedureContainer.OverrideProcedureFlag = true;
					list.Add(procedureContainer);
					remaining--;
				}
				while (remaining > 0);
			}
			string idNumber = new string(szReferralIdNumber);
			if (Rallato.Shared.UIPOAssist.ProcedureUILogicUnitOfWork.CreateProcedures(list, referralIdNumType, idNumber))
			{
				created = 1;
			}
			result = created;
		}
		return result;
	}

	// gap: CS0103: The name ProcedureCompleteHelperWrapper does not exist in the current context
	internal unsafe static int UpdateExistingProcedure(PROCEDURE* pProcedure, int overrideProcFlag)
	{
		// The patient id comes from byte offset 13 of the same record, as in CreateNewProcedures.
		Rallato.POAssist.Progress.Items.ProcedureContainer procedureContainer = ProcedureCompleteHelperWrapper.ParseProcedureRecord(pProcedure, *(int*)((byte*)pProcedure + 13));
		byte overrideFlag;
		if (overrideProcFlag == 0)
			overrideFlag = 0;
		else
			overrideFlag = 1;
		if (Rallato.Shared.UIPOAssist.ProcedureUILogicUnitOfWork.UpdateProcedure(procedureContainer, overrideFlag != 0))
		{
			return 1;
		}
		return 0;
	}

	// gap: CS0234: The type or namespace name ProcedureUILogicUnitOfWork does not exist in the namespace Rallato.Shared.UIPOAssist (are you missing an assembly reference?)
	internal static int DeleteProcedure(int procedureId, int byQuery)
	{
		byte queryFlag;
		if (byQuery == 0)
			queryFlag = 0;
		else
			queryFlag = 1;
		if (Rallato.Shared.UIPOAssist.ProcedureUILogicUnitOfWork.DeleteProcedure(procedureId, queryFlag != 0))
		{
			return 1;
		}
		return 0;
	}

	// gap: CS0234: The type or namespace name ProcedureContainerDTO does not exist in the namespace Rallato.POAssist.Progress.Items (are you missing an assembly reference?)
	internal unsafe static Rallato.POAssist.Progress.Items.ProcedureContainer[] GetPlanArray(Rallato.Persist.Core.Connection con, int* txPlanProcIds, int numOfIds)
	{
		Rallato.POAssist.Progress.Items.ProcedureContainer[] array = new Rallato.POAssist.Progress.Items.ProcedureContainer[numOfIds];
		int index = 0;
		if (0 < numOfIds)
		{
			do
			{
				Rallato.POAssist.Progress.Items.ProcedureContainerDTO procedureContainerDTO = new Rallato.POAssist.Progress.Items.ProcedureContainerDTO((Rallato.Persist.Common.IConnection)(object)con, txPlanProcIds[index]);
				array[index] = procedureContainerDTO.BOInstance;
				index++;
			}
			while (index < numOfIds);
		}
		return array;
	}

	// gap: CS1061: ProcedureContainer does not contain a definition for PatientId and no accessible extension method PatientId accepting a first argument of type ProcedureContainer could be found (are you missing a using directive or an assembly reference?)
	internal static Rallato.POAssist.Patient GetPatientForProcs(Rallato.POAssist.Progress.Items.ProcedureContainer procContainer)
	{
		return new Rallato.POAssist.Patient(procContainer.PatientId);
	}

	// gap: CS1061: ProcedureContainer does not contain a definition for TpDate and no accessible extension method TpDate accepting a first argument of type ProcedureContainer could be found (are you missing a using directive or an assembly reference?)
	internal unsafe static int SetTreatmentPlanProcsComplete(int* txPlanProcIds, int numOfIds)
	{
		int index = 0;
		bool completed = false;
		Rallato.Persist.Core.Connection newConnection = Rallato.Persist.Core.Manager.GetNewConnection();
		try
		{
			// All procedures are loaded and completed on this one connection, so Commit or
			// Rollback covers the whole batch.
			newConnection.Open(true);
			Rallato.POAssist.Progress.Items.ProcedureContainer[] plans = GetPlanArray(newConnection, txPlanProcIds, numOfIds);
			// The patient is taken from the first procedure and used for every procedure in the
			// batch. An empty id list throws here, and the catch rolls back and returns 0.
			Rallato.POAssist.Patient procPatient = GetPatientForProcs(plans[0]);
			index = 0;
			while (index < numOfIds)
			{
				// The treatment-plan date is set to each procedure's current date before
				// completion.
				plans[index].TpDate = plans[index].Date;
				index++;
			}
			Rallato.Shared.UIPOAssist.ProcedureUILogicUnitOfWork.CompleteProcedures(plans, procPatient);
			newConnection.Commit();
			completed = true;
		}
		catch (Exception ex)
		{
			Console.WriteLine("Error setting treatment planned procedures complete: " + ex.Message);
			// Any failure undoes the whole batch. The connection is closed in finally on both
			// paths.
			newConnection.Rollback();
		}
		finally
		{
			newConnection.Close();
		}
		byte resultFlag;
		if (completed)
			resultFlag = 1;
		else
			resultFlag = 0;
		return (int)resultFlag;
	}

	// gap: CS0246: The type or namespace name ProcessEClaimsWrapper could not be found (are you missing a using directive or an assembly reference?)
	internal static int _SendEClaims(int claimTypeSelection)
	{
		return new ProcessEClaimsWrapper().SendEClaims(claimTypeSelection);
	}

	// gap: CS0246: The type or namespace name ProcessEClaimsWrapper could not be found (are you missing a using directive or an assembly reference?)
	internal static int _SendEClaimForComparison(int claimId)
	{
		return new ProcessEClaimsWrapper().SendEClaimForComparison(claimId);
	}

	// gap: CS0246: The type or namespace name SaveClaimStatusNoteAndLinkWrapper could not be found (are you missing a using directive or an assembly reference?)
	internal unsafe static int _SaveClaimStatusNoteAndLinkForThreading(int claimid, int claimStatusType, sbyte *claimStatusNote)
	{
		string statusNote = new string(claimStatusNote);
		return new SaveClaimStatusNoteAndLinkWrapper().SaveClaimStatusNoteAndLinkForThreading(claimid, claimStatusType, statusNote);
	}

	// gap: CS0246: The type or namespace name SaveClaimStatusNoteAndLinkWrapper could not be found (are you missing a using directive or an assembly reference?)
	internal unsafe static int _SaveClaimStatusNoteAndLink(int claimid, int claimStatusType, sbyte *claimStatusNote)
	{
		string statusNote = new string(claimStatusNote);
		return new SaveClaimStatusNoteAndLinkWrapper().SaveClaimStatusNoteAndLink(claimid, claimStatusType, statusNote);
	}

	// gap: CS0246: The type or namespace name SaveClaimStatusNoteAndLinkWrapper could not be found (are you missing a using directive or an assembly reference?)
	internal static int _SavePartialPaidStatusChange(int claimid, int isPartialPaid)
	{
		return new SaveClaimStatusNoteAndLinkWrapper().SavePartialPaidStatusChange(claimid, isPartialPaid);
	}

	// gap: CS0246: The type or namespace name SaveClaimStatusNoteAndLinkWrapper could not be found (are you missing a using directive or an assembly reference?)
	internal unsafe static int _SaveClaimPaymentStatusWithUserEnteredNote(int claimid, int isPartialPaid, sbyte *userNote)
	{
		string userEnteredNote = new string(userNote);
		return new SaveClaimStatusNoteAndLinkWrapper().SaveClaimPaymentStatusWithUserNote(claimid, isPartialPaid, userEnteredNote);
	}

	// gap: CS0234: The type or namespace name SecurityManagementController does not exist in the namespace Rallato.Security.Management (are you missing an assembly reference?)
	internal static void ManageUserPermissions()
	{
		Rallato.Security.Management.SecurityManagementController.Make().ManageUserSecurityPermissions();
	}

	// gap: CS0103: The name EditAppointmentWrapper does not exist in the current context
	internal unsafe static int _WriteAppointment(APPT_REC* appt_orig, APPT_REC* appt_new, int silent, sbyte *note)
	{
		Rallato.Persist.Core.Connection connection = null;
		Rallato.PORep.AppointmentRecord appointmentRecord = null;
		int result = 0;
		string title = "Appointment Book";
		byte hasProvider;
		// The byte at offset 27 of the new record is checked only by a debug assertion, and
		// release builds carry on when it is zero.
		if (*(sbyte*)((byte*)appt_new + 27) != 0)
			hasProvider = 1;
		else
			hasProvider = 0;
		Debug.Assert(hasProvider != 0, "Invalid Provider");
		try
		{
			connection = Rallato.Persist.Core.Manager.GetNewConnection();
			connection.Open();
			// The insert runs inside an explicit transaction. It commits only when Insert reports
			// success, and the new id is written back first.
			connection.BeginTransaction();
			appointmentRecord = EditAppointmentWrapper.BuildApptRecFromStruct(appt_new, (Rallato.Persist.Common.IConnection)connection);
			string noteText = null;
			if (note != null)
			{
				noteText = new string(note);
			}
			if (appointmentRecord.Insert(noteText, (Rallato.Persist.Common.IConnection)connection))
			{
				*(int*)((byte*)appt_new + 13) = appointmentRecord.ApptId;
				connection.Commit();
				result = 1;
			}
		}
		catch (Exception e)
		{
			// Rollback is attempted only when a transaction is still open. A failure before
			// BeginTransaction leaves nothing to undo.
			if (connection != null && connection.IsTransactionOpened())
			{
				connection.Rollback();
			}
			// The XML dump of the failing record is shown only when the APPTBOOK Debug setting is
			// nonzero and the record was built.
			if (Rallato.Shared.Nondb.RegFuncs.GetAppSettingsInt("APPTBOOK", "Debug", 0u) != 0 && appointmentRecord != null)
			{
				MessageBox.Show("ApptXML that errored\n\n\n" + Rallato.Persist.Persistent.ToXML((object)appointmentRecord));
			}
			EditAppointmentWrapper.ShowFriendlyException(e, title);
		}
		finally
		{
			if (connection != null && connection.IsConnectionOpen())
			{
				connection.Close();
			}
		}
		return result;
	}

	// gap: CS0103: The name EditAppointmentWrapper does not exist in the current context
	internal unsafe static int _BreakAppointment(APPT_REC* appt)
	{
		int result = 0;
		// An appointment id of zero at offset 13 means the record was never saved. The call then
		// returns 0 without touching the database.
		if (*(int*)((byte*)appt + 13) != 0)
		{
			try
			{
				// No connection is passed here, so the record object handles its own persistence.
				EditAppointmentWrapper.BuildApptRecFromStruct(appt, null).Break();
				result = 1;
			}
			catch (Exception e)
			{
				Console.WriteLine("Error occured breaking appointment" + e.Message);
				EditAppointmentWrapper.ShowFriendlyException(e, "Appointment Book");
			}
		}
		return result;
	}

	// gap: CS0103: The name EditAppointmentWrapper does not exist in the current context
	internal unsafe static int _DeleteAppointment(APPT_REC* appt)
	{
		int result = 0;
		if (*(int*)((byte*)appt + 13) != 0)
		{
			try
			{
				EditAppointmentWrapper.BuildApptRecFromStruct(appt, null).Delete((Rallato.Persist.Common.IConnection)null);
				result = 1;
			}
			catch (Exception e)
			{
				Console.WriteLine("Error occured Deleting appointment" + e.Message);
				EditAppointmentWrapper.ShowFriendlyException(e, "Appointment Book");
			}
		}
		return result;
	}

	// gap: CS0103: The name EditAppointmentWrapper does not exist in the current context
	internal unsafe static int _BuildAppointmentReasonInfo(APPT_REC* appt, APPT_REASON_INFO* reasonstruct)
	{
		int result = 0;
		Rallato.Persist.Core.Connection connection = null;
		try
		{
			connection = Rallato.Persist.Core.Manager.GetNewConnection();
			connection.Open();
			Rallato.PORep.ResultSetOnly.ApptReasonInfo apptReasonInfo = Rallato.PORep.AppointmentRecord.BuildReasonInfo(EditAppointmentWrapper.BuildApptRecFromStruct(appt, (Rallato.Persist.Common.IConnection)connection), (Rallato.Persist.Common.IConnection)connection);
			IntPtr reasonPtr = Marshal.StringToHGlobalAnsi(apptReasonInfo.ApptReason);
			// The reason text fills the first 61 bytes of the struct. strncpy_s with count 61 and
			// size 61 truncates longer text or reports an error, and it keeps the terminator
			// inside those 61 bytes.
			strncpy_s((sbyte*)reasonstruct, 61u, (sbyte*)reasonPtr.ToPointer(), 61u);
			Marshal.FreeHGlobal(reasonPtr);
			// The fields below are written at fixed byte offsets that must match the native struct
			// layout exactly: length as a short at 61, amount at 63, type at 67, the 18-byte
			// pattern at 68 to 85, and five ints at 86 to 105.
			byte* reasonBytes = (byte*)reasonstruct;
			*(short*)(reasonBytes + 61) = (short)apptReasonInfo.ApptLength;
			*(int*)(reasonBytes + 63) = apptReasonInfo.ApptAmount;
			*(reasonBytes + 67) = (byte)apptReasonInfo.ApptType;
			*(int*)(reasonBytes + 86) = apptReasonInfo.ApptCC1;
			*(int*)(reasonBytes + 90) = apptReasonInfo.ApptCC2;
			*(int*)(reasonBytes + 94) = apptReasonInfo.ApptCC3;
			*(int*)(reasonBytes + 98) = apptReasonInfo.ApptCC4;
			*(int*)(reasonBytes + 102) = apptReasonInfo.ApptCC5;
			int index = 0;
			// Exactly 18 pattern bytes are copied, each character narrowed to a byte. ApptPattern
			// must hold at least 18 entries or the loop throws, and the catch below then reports
			// the error and the call returns 0.
			while (index < 18)
			{
				*(reasonBytes + index + 68) = (byte)apptReasonInfo.ApptPattern[index];
				index++;
			}
			result = 1;
		}
		catch (Exception e)
		{
			EditAppointmentWrapper.ShowFriendlyException(e, "Appointment Book");
		}
		finally
		{
			if (connection != null && connection.IsConnectionOpen())
			{
				connection.Close();
			}
		}
		return result;
	}

	// gap: CS0246: The type or namespace name EditAppointmentWrapper could not be found (are you missing a using directive or an assembly reference?)
	internal unsafe static int _ValidateEventRSC(sbyte *startTime, sbyte *endTime, int startDate, int endDate, int selectedOpIDListPtr, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool bAllDayChecked, byte bCheckedDays, int oldEventID, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool bPerfectEnabled, int unavailableoplistptr, int unavailablelistsize, int unavailcount)
	{
		// Times arrive as two bytes, hour then minute, and become 5-minute slot indexes: hour * 12
		// + minute / 5. For 9:35 that is 9 * 12 + 35 / 5 = 108 + 7 = 115. Minutes that are not a
		// multiple of 5 round down, so 9:39 also gives slot 115.
		int startSlot = startTime[1] / 5 + startTime[0] * 12;
		int endSlot = endTime[1] / 5 + endTime[0] * 12;
		// The operatory list arrives as an int holding the address of a null-terminated ANSI
		// string, so it is cast back to a pointer before it is read.
		string selectedOpIds = new string((sbyte*)selectedOpIDListPtr);
		return new EditAppointmentWrapper().ValidateEventRsc(startSlot, endSlot, startDate, endDate, selectedOpIds, bAllDayChecked, bCheckedDays, bPerfectEnabled, oldEventID, unavailableoplistptr, unavailablelistsize, unavailcount);
	}

	// gap: CS0234: The type or namespace name CdtUpdateNotificationDialog does not exist in the namespace Rallato.Shared.Forms (are you missing an assembly reference?)
	internal static void LaunchCdtUpdateNotificationForm()
	{
		Rallato.Shared.Forms.CdtUpdateNotificationDialog.Launch();
	}

	// gap: CS0117: DefAppointmentReasonRecord does not contain a definition for AreDeprecatedCodesUsedInAppointmentReasons
	internal static int NETW_AreDeprecatedCodesUsedInAppointmentReasons()
	{
		if (Rallato.PORep.Misc.DefAppointmentReasonRecord.AreDeprecatedCodesUsedInAppointmentReasons())
		{
			return 1;
		}
		return 0;
	}

	// gap: CS0246: The type or namespace name LaunchDentalInsuranceBenefitsCoverageFormWrap could not be found (are you missing a using directive or an assembly reference?)
	internal static void LaunchInsuranceBenefitsCoverage_Patient(int patId, int insPosition, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool isDental, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool isEditMode, int defaultPage)
	{
		new LaunchDentalInsuranceBenefitsCoverageFormWrap().LaunchDentalInsuranceBenefitsCoverageForm(patId, insPosition, isDental, isEditMode, defaultPage);
	}

	// gap: CS0246: The type or namespace name LaunchDentalInsuranceBenefitsCoverageFormWrap could not be found (are you missing a using directive or an assembly reference?)
	internal static void LaunchInsuranceBenefitsCoverage_CarrierClaim(int carrierId, int claimId, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool isEditMode)
	{
		new LaunchDentalInsuranceBenefitsCoverageFormWrap().LaunchDentalInsuranceBenefitsCoverageFormWithoutPatient(carrierId, claimId, isEditMode);
	}

	// gap: CS0234: The type or namespace name InsuranceMain does not exist in the namespace Pelnero.Common.Main.Insurance (are you missing an assembly reference?)
	internal static void LaunchClaimDetailForm(int claimId, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool isEditMode)
	{
		Application.EnableVisualStyles();
		Pelnero.Common.Main.Insurance.InsuranceMain.CallClaimDetail(claimId, isEditMode);
	}

	// gap: CS0234: The type or namespace name InsuranceMain does not exist in the namespace Pelnero.Common.Main.Insurance (are you missing an assembly reference?)
	internal static void LaunchClaimStatusList(int claimId)
	{
		Application.EnableVisualStyles();
		Pelnero.Common.Main.Insurance.InsuranceMain.CallClaimStatusList(claimId);
	}

	// gap: CS0234: The type or namespace name InsuranceMain does not exist in the namespace Pelnero.Common.Main.Insurance (are you missing an assembly reference?)
	internal static void LaunchEditDefaultCoverageTable(int coverageTableId)
	{
		Application.EnableVisualStyles();
		Pelnero.Common.Main.Insurance.InsuranceMain.CallEditDefaultCoverageTable(coverageTableId);
	}

	// gap: CS0246: The type or namespace name LaunchDentalInsuranceBenefitsCoverageFormWrap could not be found (are you missing a using directive or an assembly reference?)
	internal static int GetInsuranceAlertDetails(int patId, int insPosition)
	{
		return new LaunchDentalInsuranceBenefitsCoverageFormWrap().GetInsuranceAlertDetails(patId, insPosition);
	}

	// gap: CS0117: EPelneroModule does not contain a definition for AUTOTASK
	internal static void LaunchAutoTask()
	{
		Rallato.Shared.Nondb.RallatoLauncherFuncs.LaunchPelneroApp(Rallato.Common.EPelneroModule.AUTOTASK, null);
	}

	// gap: CS0234: The type or namespace name Insurance_Benifits does not exist in the namespace Rallato.AccountAPI (are you missing an assembly reference?)
	[return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)]
	internal static bool ResetInsBenefitForMonth(int month)
	{
		return new Rallato.AccountAPI.Insurance_Benifits.Managers.PurgeInsBenefitsManager().PurgeForSpecificMonth(month);
	}

	// gap: CS0234: The type or namespace name Insurance_Benifits does not exist in the namespace Rallato.AccountAPI (are you missing an assembly reference?)
	[return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)]
	internal static bool ResetInsBenefitForCarrier(int carrierId)
	{
		return new Rallato.AccountAPI.Insurance_Benifits.Managers.PurgeInsBenefitsManager().PurgeForSpecificPlan(carrierId);
	}

	// gap: CS0246: The type or namespace name CheckActivationWrapper could not be found (are you missing a using directive or an assembly reference?)
	internal static int _CheckActivation()
	{
		return new CheckActivationWrapper().CheckActivation();
	}

	// gap: CS0246: The type or namespace name CheckActivationWrapper could not be found (are you missing a using directive or an assembly reference?)
	internal static int _CheckMustInstallUpdates()
	{
		return new CheckActivationWrapper().CheckMustInstallUpdates();
	}

	// gap: CS0234: The type or namespace name Insurance does not exist in the namespace Rallato.Shared.Forms (are you missing an assembly reference?)
	internal static int _LaunchClaimOptionsDialog(int flags, int flavor, short claimFormat)
	{
		return Rallato.Shared.Forms.Insurance.ClaimOptionsForm.Launch(flags, flavor, claimFormat);
	}

	// gap: CS0246: The type or namespace name FeeScheduleDlgWrap could not be found (are you missing a using directive or an assembly reference?)
	internal unsafe static void _LaunchFeeScheduleMaintDialog(HWND__* hWnd)
	{
		new FeeScheduleDlgWrap().LaunchFeeScheduleMaintDlg(hWnd);
	}

	// gap: CS0246: The type or namespace name FeeScheduleDlgWrap could not be found (are you missing a using directive or an assembly reference?)
	internal unsafe static void _LaunchFeeScheduleSetupDialog(HWND__* hWnd)
	{
		new FeeScheduleDlgWrap().LaunchFeeScheduleSetupDlg(hWnd);
	}

	// gap: CS0246: The type or namespace name HelpAboutFormWrap could not be found (are you missing a using directive or an assembly reference?)
	internal unsafe static void _ShowHelpAboutForm(sbyte *serialno)
	{
		string serialNumber = new string(serialno);
		Thread thread = default(Thread);
		HelpAboutFormWrap helpAboutFormWrap = new HelpAboutFormWrap(serialNumber);
		// Unlike the other launchers, this one does not wait for the STA thread, so it returns
		// while the About form is still open.
		if (Thread.CurrentThread.ApartmentState != ApartmentState.STA)
		{
			thread = new Thread(helpAboutFormWrap.ShowHelpAboutForm);
			thread.ApartmentState = ApartmentState.STA;
			thread.Start();
		}
		else
		{
			helpAboutFormWrap.ShowHelpAboutForm();
		}
	}

	// gap: CS0246: The type or namespace name HelpAboutFormWrap could not be found (are you missing a using directive or an assembly reference?)
	internal static void _ShowHelpAboutDocForm()
	{
		new HelpAboutFormWrap(null).ShowHelpAboutDocForm();
	}

	// gap: CS0234: The type or namespace name IocContainerClaimsApi does not exist in the namespace Pelnero.Common.Main (are you missing an assembly reference?)
	internal static void InitializeIocContainerClaimsApi()
	{
		Pelnero.Common.Main.IocContainerClaimsApi.Initialize();
	}

	// gap: CS0234: The type or namespace name MedAlertsEditor does not exist in the namespace Rallato.Shared.Forms (are you missing an assembly reference?)
	internal static int LaunchMedAlertsEditorDlg(int patId)
	{
		return Rallato.Shared.Forms.MedAlertsEditor.Launch(patId);
	}

	// gap: CS0234: The type or namespace name MergeMedAlertDlg does not exist in the namespace Rallato.Shared.Forms (are you missing an assembly reference?)
	internal static int LaunchMergeMedAlertsDlg(int isCalledViaWrapper)
	{
		byte calledViaWrapper;
		if (isCalledViaWrapper == 1)
			calledViaWrapper = 1;
		else
			calledViaWrapper = 0;
		Rallato.Shared.Forms.MergeMedAlertDlg.IsCalledViaWrapper = (calledViaWrapper != 0);
		return Rallato.Shared.Forms.MergeMedAlertDlg.Launch();
	}

	// gap: CS0234: The type or namespace name MVSingleSignOn does not exist in the namespace Rallato.Shared (are you missing an assembly reference?)
	internal unsafe static void _GenerateMyVoiceURL(sbyte* urlString, int urlSize, sbyte* szJSONText)
	{
		string jsonString = new string(szJSONText);
		string url = Rallato.Shared.MVSingleSignOn.CreateURL(jsonString);
		sbyte* ptr = (sbyte*)(void*)Marshal.StringToHGlobalAnsi(url);
		// strncpy leaves the URL without a terminator when its length reaches urlSize.
		strncpy(urlString, ptr, (uint)urlSize);
		Marshal.FreeHGlobal((IntPtr)(void*)ptr);
	}

	// gap: CS0234: The type or namespace name BatchPaymentForm does not exist in the namespace Rallato.AccountAPI.Payments.Forms (are you missing an assembly reference?)
	internal static int LaunchBatchPaymentDialog()
	{
		if (Rallato.AccountAPI.Payments.Forms.BatchPaymentForm.LaunchBatchPaymentForm() == DialogResult.OK)
		{
			return 1;
		}
		return 0;
	}

	// gap: CS0246: The type or namespace name PostDatedChequesLaunchWrap could not be found (are you missing a using directive or an assembly reference?)
	internal static int _LaunchPostDatedCheques(int PatientId)
	{
		return new PostDatedChequesLaunchWrap().LaunchPostDatedCheques(PatientId);
	}

	// gap: CS0246: The type or namespace name PrintOfficeDocument could not be found (are you missing a using directive or an assembly reference?)
	internal unsafe static int _DoPrintOfficeDocument(EDOCUMENTFORMAT documentType, sbyte *documentFilename)
	{
		Rallato.Common.Documents.EDocumentFormat documentFormat;
		switch (documentType)
		{
		case EDOCUMENTFORMAT.EDT_PDF:
		case EDOCUMENTFORMAT.EDT_XLS:
		case EDOCUMENTFORMAT.EDT_XLSX:
			// Only PDF, XLS and XLSX are passed on, as the same integer value in the managed enum,
			// so the two enums must keep matching numbers. Any other format returns 0 without
			// printing.
			documentFormat = (Rallato.Common.Documents.EDocumentFormat)(int)documentType;
			break;
		default:
			return 0;
		}
		PrintOfficeDocument printOfficeDocument = new PrintOfficeDocument();
		string filePath = new string(documentFilename);
		return printOfficeDocument.Print(documentFormat, filePath);
	}

	// gap: CS0234: The type or namespace name SelectPaymentAdjustmentTypesResult does not exist in the namespace Rallato.Shared.Forms (are you missing an assembly reference?)
	internal unsafe static int NETW_LaunchDaySheetSelectPaymentAdjustmentTypeDialog(HWND__* hWnd, sbyte *payments, int nPaymentsSize, sbyte *adjustments, int nAdjustmentsSize, int *bIsCheckDetailIncluded)
	{
		Rallato.Shared.Forms.SelectPaymentAdjustmentTypesResult selections = null;
		if (Rallato.Shared.Forms.DaySheetSelectPaymentAdjustmentTypesDialog.Launch((IntPtr)(void*)hWnd, ref selections))
		{
			int paymentCount = selections.SelectedPayments.Count;
			int adjustmentCount = selections.SelectedAdjustments.Count;
			IntPtr paymentsPtr = new IntPtr((void *)payments);
			// Copies at most nPaymentsSize selections. Extra selections are dropped, and unused
			// slots in the buffer keep their old contents.
			Marshal.Copy(selections.SelectedPayments.ToArray(), 0, paymentsPtr, Math.Min(paymentCount, nPaymentsSize));
			IntPtr adjustmentsPtr = new IntPtr((void *)adjustments);
			// Adjustments are capped by nAdjustmentsSize in the same way.
			Marshal.Copy(selections.SelectedAdjustments.ToArray(), 0, adjustmentsPtr, Math.Min(adjustmentCount, nAdjustmentsSize));
			*bIsCheckDetailIncluded = (selections.IsCheckDetailIncluded ? 1 : 0);
			return 1;
		}
		return 0;
	}

	// gap: CS0234: The type or namespace name AssignAdjustmentsDialogOptions does not exist in the namespace Rallato.Shared.Forms (are you missing an assembly reference?)
	internal unsafe static int NETW_LaunchAssignAdjustmentsTypesDialog(HWND__* hWnd, sbyte *szNote, byte parameters)
	{
		IntPtr intPtr = new IntPtr((void*)hWnd);
		if (Rallato.Shared.Forms.AssignAdjustmentsDialog.Launch(intPtr, new string(szNote), (Rallato.Shared.Forms.AssignAdjustmentsDialogOptions)parameters))
		{
			return 1;
		}
		return 0;
	}

	// gap: CS0234: The type or namespace name DxPortSetupDialog does not exist in the namespace Rallato.Shared.Forms (are you missing an assembly reference?)
	internal unsafe static int NETW_LaunchDxPortExportSetupDialog(HWND__* hWnd)
	{
		if (Rallato.Shared.Forms.DxPortSetupDialog.Launch((IntPtr)(void*)hWnd))
		{
			return 1;
		}
		return 0;
	}

	// gap: CS0246: The type or namespace name ServerStartupWrapper could not be found (are you missing a using directive or an assembly reference?)
	internal static int StartupServer()
	{
		return new ServerStartupWrapper().StartupServer();
	}

	// gap: CS0246: The type or namespace name ShowBatchInsurancePaymentsWrapper could not be found (are you missing a using directive or an assembly reference?)
	internal unsafe static void _ShowBatchInsurancePaymentsDialog(HINSTANCE__* hInst, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool bInitForElectronic)
	{
		ShowBatchInsurancePaymentsWrapper showBatchInsurancePaymentsWrapper = new ShowBatchInsurancePaymentsWrapper();
		IntPtr intPtr = new IntPtr((void*)hInst);
		showBatchInsurancePaymentsWrapper.ShowDialog(intPtr, bInitForElectronic);
	}

	// gap: CS0246: The type or namespace name ShowExportWarningWrap could not be found (are you missing a using directive or an assembly reference?)
	internal static int ShowExportWarning()
	{
		new ShowExportWarningWrap().ShowExportWarning();
		return 0;
	}

	// gap: CS0246: The type or namespace name ShowHeadOfHouseChangeWarning could not be found (are you missing a using directive or an assembly reference?)
	internal static void _ShowHeadOfHouseChangeWarning(int oldGuarId, int newGuarId)
	{
		new ShowHeadOfHouseChangeWarning().Execute(oldGuarId, newGuarId);
	}

	// gap: CS0234: The type or namespace name Http does not exist in the namespace Chilkat (are you missing an assembly reference?)
	[return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool NETWRAP_Web_DownloadFile(sbyte *downloadURL, sbyte *saveFileName, int nMaxRetryCnt)
	{
		byte hasUrl;
		// These checks are debug assertions only. In release builds an empty URL or file name goes
		// straight to Download.
		if (downloadURL != null && *downloadURL != 0)
			hasUrl = 1;
		else
			hasUrl = 0;
		Debug.Assert(hasUrl != 0, "Download URL was not supplied");
		byte hasFileName;
		if (saveFileName != null && *saveFileName != 0)
			hasFileName = 1;
		else
			hasFileName = 0;
		Debug.Assert(hasFileName != 0, "SaveFile location was not provided");
		bool result = false;
		Chilkat.Http http = new Chilkat.Http();
		// The component must unlock before any download is tried. If it does not, the method
		// returns false.
		if (http != null && http.UnlockComponent("CHILKAT_UNLOCK_CODE"))
		{
			http.VerboseLogging = true;
			bool downloaded = false;
			string uriString = new string(downloadURL);
			string filePath = new string(saveFileName);
			downloaded = http.Download(uriString, filePath);
			if (!downloaded)
			{
				// Retries happen only after a read timeout on an established connection, and each
				// one resumes the partial file. A 404 or 407 status stops at once, and any other
				// failure logs the status and stops.
				while (nMaxRetryCnt > 0 && http.LastStatus != 404 && http.LastStatus != 407)
				{
					if (http.LastErrorText.Contains("connect successful") && http.LastErrorText.Contains("Reading response body") && http.LastErrorText.Contains("Timeout waiting to read"))
					{
						downloaded = http.ResumeDownload(uriString, filePath);
						// The retry count goes down only when a resume is attempted, so
						// nMaxRetryCnt limits resumes, not the first download.
						nMaxRetryCnt = nMaxRetryCnt - 1;
						if (downloaded)
						{
							break;
						}
					}
					else
					{
						Console.WriteLine(string.Format("(Error {0:000})", http.LastStatus));
						break;
					}
				}
			}
			if (downloaded)
			{
				// Success also requires the file to exist on disk after the download reports
				// success.
				result = File.Exists(filePath);
			}
		}
		return result;
	}

}

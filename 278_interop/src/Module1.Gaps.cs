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
	// gap: CS0117: ProcedureUILogicUnitOfWork does not contain a definition for CompleteApptRecProcedures (waits for the layout of the JSON that the appointment book sends: no caller in the tree shows it)
	internal unsafe static int LaunchCompleteAppointmentProcedures(int apptId, sbyte *szJson)
	{
		string json = new string(szJson);
		if (Rallato.Shared.UIPOAssist.ProcedureUILogicUnitOfWork.CompleteApptRecProcedures(apptId, json))
		{
			return 1;
		}
		return 0;
	}

	// gap: CS0117: ProcedureUILogicUnitOfWork does not contain a definition for CreateProcedures (waits for where the referral id number and its type are kept with new procedures: no part or column names it)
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

	// gap: CS0234: The type or namespace name MergeMedAlertDlg does not exist in the namespace Rallato.Shared.Forms (waits for what is merged into what: no part, 063's health history editors included, merges medical alerts or names a merge)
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

	// gap: CS0234: The type or namespace name MVSingleSignOn does not exist in the namespace Rallato.Shared (waits for the JSON's fields and the URL they make: nothing in the tree names either)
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

	// gap: CS0234: The type or namespace name AssignAdjustmentsDialogOptions does not exist in the namespace Rallato.Shared.Forms (waits for the meaning of the option bits: the adjustment type lists it could assign, [ADJUSTMENTS] PRODUCTION/COLLECTIONS/COLLECTIONRPT, are read from admin.options by 046/157/257 and from RallatoData.inf by 169, and no bit is named)
	internal unsafe static int NETW_LaunchAssignAdjustmentsTypesDialog(HWND__* hWnd, sbyte *szNote, byte parameters)
	{
		IntPtr intPtr = new IntPtr((void*)hWnd);
		if (Rallato.Shared.Forms.AssignAdjustmentsDialog.Launch(intPtr, new string(szNote), (Rallato.Shared.Forms.AssignAdjustmentsDialogOptions)parameters))
		{
			return 1;
		}
		return 0;
	}

	// gap: CS0246: The type or namespace name ShowBatchInsurancePaymentsWrapper could not be found (are you missing a using directive or an assembly reference?)
	internal unsafe static void _ShowBatchInsurancePaymentsDialog(HINSTANCE__* hInst, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool bInitForElectronic)
	{
		ShowBatchInsurancePaymentsWrapper showBatchInsurancePaymentsWrapper = new ShowBatchInsurancePaymentsWrapper();
		IntPtr intPtr = new IntPtr((void*)hInst);
		showBatchInsurancePaymentsWrapper.ShowDialog(intPtr, bInitForElectronic);
	}


}

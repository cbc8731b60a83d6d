/*
 * Opens shared selection dialogs for native callers and returns what the user picked. Patient
 * GUIDs are turned into patient ids through HelperStuff before a dialog opens. Each method catches
 * exceptions and logs them to the console, then falls back to an empty string or no action.
 */
using Rallato.Common.Progress;
using Rallato.POAssist;
using Rallato.PORep.FamilyFile;
using Rallato.PORep.Misc.SelectPatient;
using Rallato.Shared.Forms;
using Rallato.Shared.Forms.SelectProvider;
using System;
using System.Runtime.InteropServices;

namespace ValtaNix
{
	public class CommonForms
	{
		private CommonForms()
		{
		}

		public static string SelectPatient(string initalPatientGuid, [MarshalAs(UnmanagedType.U1)] bool guarantorMode)
		{
			Patient patient = null;
			bool isSelected = false;
			int patientId = 0;
			string patientIdentifier = "";
			try
			{
				patientId = HelperStuff.ConvertGuidToPatId(initalPatientGuid);
				patient = new Patient(patientId);
				// In guarantor mode the dialog starts on the patient's own id. An identifier is
				// returned only when a different guarantor comes back, so an unchanged id returns
				// an empty string.
				if (guarantorMode)
				{
					int guarantorId = patientId;
					SelectGuarantor.Launch(ref guarantorId);
					if (patientId != guarantorId)
					{
						patient.Select(guarantorId);
						patientIdentifier = patient.PatientIdentifier;
					}
				}
				else
				{
					// This path does not use the initial GUID: the dialog replaces patient through
					// its out parameter.
					SelectPatientForm.Launch(out patient, out isSelected, "");
					if (isSelected)
					{
						patientIdentifier = patient.PatientIdentifier;
					}
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine("Error launching select patient dialog : " + ex.Message);
			}
			return patientIdentifier;
		}

		public static void MoreInfo(string initalPatientGuid)
		{
			try
			{
				SelectPatientRecord selectPatientRecord = new SelectPatientRecord(HelperStuff.ConvertGuidToPatId(initalPatientGuid));
				// An id of 0, as from a blank or unknown GUID, opens nothing.
				if (selectPatientRecord.PatientId != 0)
				{
					MoreInformationForm.Launch(selectPatientRecord);
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine("Error launching more info dialog : " + ex.Message);
			}
		}

		public static string SelectProvider(string initialProvider)
		{
			string result = "";
			try
			{
				// Lists primary and secondary users and starts on initialProvider.
				result = SelectProviderStaffForm.Launch(EUserFilter.PrimaryAndSecondary, false, initialProvider, false);
			}
			catch (Exception ex)
			{
				Console.WriteLine("Error launching select provider dialog : " + ex.Message);
			}
			return result;
		}
	}
}

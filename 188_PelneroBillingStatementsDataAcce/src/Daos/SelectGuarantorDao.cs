/*
 * Shows the patient selection form in guarantor mode, preselecting the given patient when the id
 * is non-zero, and wraps the chosen patient as a SimplePatient.
 */
using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.Entities.Adapters;
using Pelnero.BillingStatements.History;
using Rallato.Shared.Forms;

namespace Pelnero.BillingStatements.DataAccess.Daos
{
	public class SelectGuarantorDao : ISelectGuarantorDao
	{
		public SimplePatient Execute(int selectedGuarantorId)
		{
			var patient = selectedGuarantorId != 0 ? new Rallato.POAssist.Patient(selectedGuarantorId) : new Rallato.POAssist.Patient();
			var isGuarantor = false;

			var returnValue = SelectPatientForm.Launch(ref patient, ref isGuarantor, "", SelectPatientForm.SelectPatientFormFlavor.FlavorGuarantor);
			var isOkOrChange = returnValue == SelectPatientForm.ReturnValueEnum.Ok ||
								returnValue == SelectPatientForm.ReturnValueEnum.ChangePat;
			// Returns null when the form ends any other way or the chosen patient is not flagged
			// as a guarantor.
			return isOkOrChange && isGuarantor ? new SimplePatientAdapter(patient) : null;
		}
	}
}

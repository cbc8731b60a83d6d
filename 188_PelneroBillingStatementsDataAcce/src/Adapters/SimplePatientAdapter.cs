namespace Pelnero.BillingStatements.Entities.Adapters
{
	/// <summary>
	/// A SimplePatient taken from a practice patient: its id and names.
	/// </summary>
	public class SimplePatientAdapter : SimplePatient
	{
		public SimplePatientAdapter(Rallato.POAssist.Patient patient)
		{
			Id = patient.PatientId;
			FirstName = patient.FirstName;
			LastName = patient.LastName;
			MI = patient.MiddleName;
		}
	}
}

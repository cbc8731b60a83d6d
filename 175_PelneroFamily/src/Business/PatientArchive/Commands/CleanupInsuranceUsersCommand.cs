/*
 * Runs over every insurance user in the context. For each one, it clears any of the four insured
 * id slots that point at an insurance the archived patient owns, then saves that user. A failed
 * save throws a PatientArchiveException.
 */
using Pelnero.Family.Data;
using System.Linq;

namespace Pelnero.Family.Business.PatientArchive.Commands
{
	internal class CleanupInsuranceUsersCommand : ArchiveCommandBase
	{
		private readonly IPatientArchiveUnitOfWork _unitOfWork;

		public CleanupInsuranceUsersCommand(IPatientArchiveUnitOfWork context)
		{
			_unitOfWork = context;
		}

		public override string StepName => "Cleanup Insurance Users";

		public override bool CanExecute(IPatientArchiveContext context)
		{
			return context.InsuranceUsers.Any();
		}

		public override void Execute(IPatientArchiveContext context)
		{
			foreach(var patient in context.InsuranceUsers)
			{
				// Only insurances whose PartyId equals the archived patient's id are matched, so
				// coverage owned by anyone else stays on the user.
				foreach(var insurance in context.Insurances.Where(i => i.PartyId == context.Patient.Id))
				{
					// The four checks are independent, so an insurance referenced in several slots
					// clears all of those slots.
					if(patient.PrimaryInsuredId == insurance.InsuredId)
					{
						patient.PrimaryInsuredId = 0;
					}
					if(patient.SecondaryInsuredId == insurance.InsuredId)
					{
						patient.SecondaryInsuredId = 0;
					}
					if(patient.PrimaryMedicalInsuredId == insurance.InsuredId)
					{
						patient.PrimaryMedicalInsuredId = 0;
					}
					if(patient.SecondaryMedicalInsuredId == insurance.InsuredId)
					{
						patient.SecondaryMedicalInsuredId = 0;
					}
				}
				// Each user is saved even when none of its slots changed.
				if(!_unitOfWork.Patients.Update(patient))
				{
					throw new PatientArchiveException(this, null);
				}
			}
		}
	}
}

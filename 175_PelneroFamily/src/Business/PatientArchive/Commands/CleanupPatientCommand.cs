/*
 * Marks the patient as Archived, detaches the employer and all four insurance slots, and clears
 * the subscriber flag. It then saves through UpdatePatientOnArchive, throwing a
 * PatientArchiveException if the save fails. Because it keeps the base CanExecute, it always runs.
 */
using Pelnero.Family.Data;
using Rallato.Common.Patient;

namespace Pelnero.Family.Business.PatientArchive.Commands
{
	internal class CleanupPatientCommand : ArchiveCommandBase
	{
		private readonly IPatientArchiveUnitOfWork _unitOfWork;

		public CleanupPatientCommand(IPatientArchiveUnitOfWork unitOfWork)
		{
			_unitOfWork = unitOfWork;
		}

		public override string StepName => "Cleanup Patient";

		public override void Execute(IPatientArchiveContext context)
		{
			context.Patient.Status = EPatientStatus.Archived;
			context.Patient.EmployerId = 0;
			context.Patient.PrimaryInsuredId = 0;
			context.Patient.SecondaryInsuredId = 0;
			context.Patient.PrimaryMedicalInsuredId = 0;
			context.Patient.SecondaryMedicalInsuredId = 0;
			context.Patient.IsInsuranceSubscriber = false;
			if(!_unitOfWork.Patients.UpdatePatientOnArchive(context.Patient))
			{
				throw new PatientArchiveException(this, null);
			}
		}
	}
}

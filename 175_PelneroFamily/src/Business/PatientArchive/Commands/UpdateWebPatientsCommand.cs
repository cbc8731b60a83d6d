/*
 * Passes the archived patient to UpdateWebPatients without checking any result, so this step
 * itself raises no PatientArchiveException. It always runs because it keeps the base CanExecute.
 */
using Pelnero.Family.Data;

namespace Pelnero.Family.Business.PatientArchive.Commands
{
	internal class UpdateWebPatientsCommand : ArchiveCommandBase
	{
		private readonly IPatientArchiveUnitOfWork _unitOfWork;

		public UpdateWebPatientsCommand(IPatientArchiveUnitOfWork unitOfWork)
		{
			_unitOfWork = unitOfWork;
		}

		public override string StepName => "Update Web Patients";

		public override void Execute(IPatientArchiveContext context)
		{
			_unitOfWork.WebPatients.UpdateWebPatients(context.Patient);
		}
	}
}

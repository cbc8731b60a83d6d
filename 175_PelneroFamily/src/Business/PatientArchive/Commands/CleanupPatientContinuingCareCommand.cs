/*
 * Deletes the context's pending recalls in one repository call. The step is skipped when there are
 * none and throws a PatientArchiveException when the delete reports failure.
 */
using Pelnero.Family.Data;
using System.Linq;

namespace Pelnero.Family.Business.PatientArchive.Commands
{
	internal class CleanupPatientContinuingCareCommand : ArchiveCommandBase
	{
		private readonly IPatientArchiveUnitOfWork _unitOfWork;

		public CleanupPatientContinuingCareCommand(IPatientArchiveUnitOfWork context)
		{
			_unitOfWork = context;
		}

		public override string StepName => "Cleanup Patient Continuing Care";

		public override bool CanExecute(IPatientArchiveContext context)
		{
			return context.ContinuingCare.Any();
		}

		public override void Execute(IPatientArchiveContext context)
		{
			if(!_unitOfWork.RecallPendings.Delete(context.ContinuingCare))
			{
				throw new PatientArchiveException(this, null);
			}
		}
	}
}

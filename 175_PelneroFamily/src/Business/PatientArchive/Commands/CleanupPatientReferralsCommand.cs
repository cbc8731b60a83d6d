/*
 * Removes the context's referrals through DeleteActs in one call. The step is skipped when the
 * collection is null or empty and throws a PatientArchiveException if the call reports failure.
 */
using Pelnero.Family.Data;
using System.Linq;

namespace Pelnero.Family.Business.PatientArchive.Commands
{
	internal class CleanupPatientReferralsCommand : ArchiveCommandBase
	{
		private readonly IPatientArchiveUnitOfWork _unitOfWork;

		public CleanupPatientReferralsCommand(IPatientArchiveUnitOfWork unitOfWork)
		{
			_unitOfWork = unitOfWork;
		}

		public override string StepName => "Cleanup Patient Referals";

		public override bool CanExecute(IPatientArchiveContext context)
		{
			var iterator = context.Referrals;
			if(iterator == null)
			{
				return false;
			}
			return iterator.Any();
		}

		public override void Execute(IPatientArchiveContext context)
		{
			// No filter is applied here, unlike the insurance cleanup; the whole Referrals
			// sequence is passed.
			if(!_unitOfWork.Referrals.DeleteActs(context.Referrals))
			{
				throw new PatientArchiveException(this, null);
			}
		}
	}
}

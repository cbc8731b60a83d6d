/*
 * Deletes the insured records that the archived patient owns, passing only insurances whose
 * PartyId equals the patient id. A null or empty Insurances list skips the step.
 */
using Pelnero.Family.Data;
using System.Linq;

namespace Pelnero.Family.Business.PatientArchive.Commands
{
	internal class CleanupPatientInsurancesCommand : ArchiveCommandBase
	{
		private readonly IPatientArchiveUnitOfWork _unitOfWork;

		public CleanupPatientInsurancesCommand(IPatientArchiveUnitOfWork context)
		{
			_unitOfWork = context;
		}

		public override string StepName => "Cleanup Patient Insurances";

		public override bool CanExecute(IPatientArchiveContext context)
		{
			var iterator = context.Insurances;
			if(iterator == null)
			{
				return false;
			}
			return iterator.Any();
		}

		public override void Execute(IPatientArchiveContext context)
		{
			// Insurances held by other parties are filtered out and left in place.
			if(!_unitOfWork.Insurances.DeleteInsured(context.Insurances.Where(i => i.PartyId == context.Patient.Id)))
			{
				throw new PatientArchiveException(this, null);
			}
		}
	}
}

/*
 * Adds each offsetting adjustment listed in the context as a new Adjustment, dated by the server
 * and marked as offsetting. It then links the whole group through entity links that all point at
 * the first adjustment's id. Any insert that reports failure stops the run with a
 * PatientArchiveException.
 */
using Pelnero.Family.Data;
using Pelnero.Family.Models;
using System.Linq;

namespace Pelnero.Family.Business.PatientArchive.Commands
{
	internal class ApplyOffsettingAdjustments : ArchiveCommandBase
	{
		private const string PatientNoteText = "This is an adjustment to make the provider’s balance 0.00 when {0} was archived.";
		private const string GuarantorNoteText = "This is an adjustment to make the patient’s balance 0.00 when {0} was archived.";
		private readonly IPatientArchiveUnitOfWork _unitOfWork;

		public ApplyOffsettingAdjustments(IPatientArchiveUnitOfWork context)
		{
			_unitOfWork = context;
		}

		public override string StepName => "Apply Offsetting Adjustments";

		public override bool CanExecute(IPatientArchiveContext context)
		{
			var iterator = context.OffsettingAdjustments;
			if(iterator == null)
			{
				return false;
			}
			return iterator.Any();
		}

		public override void Execute(IPatientArchiveContext context)
		{
			// Zero means no adjustment has been added yet; the first successful add sets the base
			// id for the whole group.
			var entityLinkBaseId = 0;
			foreach(var adjustmentInfo in context.OffsettingAdjustments)
			{
				var adjustment = GetAdjustment(context, adjustmentInfo);
				if(_unitOfWork.Adjustments.Add(adjustment))
				{
					// Linking happens only after Add succeeds, because it reads the adjustment's
					// Id after the insert.
					AddOffsettingAdjustment(ref entityLinkBaseId, adjustment);
					continue;
				}
				throw new PatientArchiveException(this, null);
			}
		}

		private Adjustment GetAdjustment(IPatientArchiveContext context, OffsettingAdjustmentInfo adjustmentInfo)
		{
			return new Adjustment
			{
				IsOffsetting = true,
				Date = _unitOfWork.Adjustments.GetServerDateTime(),
				LinkedToId = adjustmentInfo.Patient.Id,
				GuarantorId = context.Patient.GuarantorId,
				ProviderId = adjustmentInfo.Provider.Id,
				Amount = adjustmentInfo.Amount,
				TypeId = adjustmentInfo.Type.Id,
				Note = (adjustmentInfo.Patient.Id == context.Patient.GuarantorId) ? string.Format(GuarantorNoteText, context.Patient.GetFullName()) : string.Format(PatientNoteText, context.Patient.GetFullName())
			};
		}

		/// <summary>
		/// With adjustments that receive ids 40, 41 and 42, all three links carry Entityid 40, with
		/// Patientid 40, 41 and 42. The first adjustment therefore links to itself.
		/// </summary>
		private void AddOffsettingAdjustment(ref int entityLinkBaseId, Adjustment adjustment)
		{
			if(entityLinkBaseId == 0)
			{
				entityLinkBaseId = adjustment.Id;
			}
			_unitOfWork.EntityLink.Add(new EntityLink
			{
				Entityid = entityLinkBaseId,
				Linktype = 5,
				Patientid = adjustment.Id,
				Guarid = 0,
				_relationship = string.Empty
			});
		}
	}
}

/*
 * Creates and retires offsetting adjustments for patients moved between families. For each
 * provider with a nonzero balance, CreateChangeAdjAll posts a pair of adjustments of opposite
 * sign, one on each guarantor. Each adjustment is added to the provider's totals, linked to the
 * first adjustment created in that call, and given an explanatory note. The static
 * PutOffsettingAdjustmentsInHistory, used during a merge, marks a guarantor's qualifying
 * offsetting adjustments as history. Instances hold the edit flavor, the per-provider balances and
 * both guarantors until Clean clears them.
 */
using Rallato.Common.Patient;
using Rallato.Common.Progress;
using FamilyEdit.Common;
using FamilyEdit.Data;
using FamilyEdit.DTO;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FamilyEdit.Business
{
	public class OffsettingAdjustments
	{
		private readonly EPatientEditFlavor _eEditFlavor = EPatientEditFlavor.keUndefinedPatientEditFlavor;
		private FamilyEdit.Data.IFamilyEditUnitOfWork _unitOfWork;

		private AdjustmentEditor _provAmounts = null;
		private IPatientInfoDao _sourceGuarRecDao = null;
		private IPatientInfoDao _destGuarRecDao = null;

		/// <summary>
		/// Holds the id of the first adjustment inserted since the last CreateChangeAdjAll call.
		/// Every adjustment from that call, across all providers, is linked to it.
		/// </summary>
		private int _linkAdjustmentId = 0;

		public OffsettingAdjustments(EPatientEditFlavor eEditFlavor, AdjustmentEditor provAmounts, IPatientInfoDao sourceGuarRecDao, IPatientInfoDao destGuarRecDao, IFamilyEditUnitOfWork unitOfWork)
		{
			_eEditFlavor = eEditFlavor;
			_unitOfWork = unitOfWork;

			_provAmounts = provAmounts;
			_sourceGuarRecDao = sourceGuarRecDao;
			_destGuarRecDao = destGuarRecDao;

		}
		
		public void Clean()
		{
			_unitOfWork = null;
			_provAmounts = null;
			_sourceGuarRecDao = null;
			_destGuarRecDao = null;
		}

		/// <summary>
		/// Only adjustments with OffsettingAdjustment 1 that pass
		/// OffsettingAdjustmentShouldBePutInHistory are updated. The family records are reset once,
		/// after the loop.
		/// </summary>
		public static void PutOffsettingAdjustmentsInHistory(List<IAdjustmentRecDao> allAdjustments, FamilyEdit.Data.IFamilyEditUnitOfWork unitOfWork) {
			foreach (IAdjustmentRecDao adjustment in allAdjustments)
			{
				if (adjustment.OffsettingAdjustment == 1 && OffsettingAdjustmentShouldBePutInHistory(adjustment.AdjustmentId, adjustment.AdjustmentDate, unitOfWork))
				{
					adjustment.History = true;
					adjustment.UpdateRecord(unitOfWork.Connection);
				}
			}
			unitOfWork.FamilyProcLogRecords.ResetFamily();

		}

		/// <summary>
		/// An adjustment dated on any day other than today always goes to history. One dated today
		/// goes only if the entity links show it was made by a family edit.
		/// </summary>
		public static bool OffsettingAdjustmentShouldBePutInHistory(int adjustmentId, DateTime adjDate, IFamilyEditUnitOfWork unitOfWork)
		{
			bool result = true;
			if (adjDate.Date == unitOfWork.Today.Date)
				result = unitOfWork.EntityLinkRecordDao.WasOffsettingAdjustmentFamilyEdit(adjustmentId);

			return result;
		}

		public bool CreateChangeAdjAll(IPatientInfoDao patient, bool editingFamily1)
		{
			bool success = true;

			_linkAdjustmentId = 0;

			try
			{
				// Nothing is created for new head-of-house or family merge edits, or when the
				// balance of the family the patient leaves is set to move with them; true is
				// returned in those cases. The first failing provider stops the loop, and any
				// exception is printed and gives false.
				if (_eEditFlavor != EPatientEditFlavor.keNewHeadOfHousePatientEdit
					&& _eEditFlavor != EPatientEditFlavor.keFamilyMergePatientEdit)
				{

					if (!_unitOfWork.MoveFamily1BalanceToNewFamily && patient.IsMovingFromFam1ToFam2
						|| !_unitOfWork.MoveFamily2BalanceToNewFamily && patient.IsMovingFromFam2ToFam1)
					{

						foreach (ProviderBalanceDto provBalance in _provAmounts.ProviderBalances)
						{
							success = CreateChangeForProvBalance(patient, editingFamily1, provBalance);
							if (!success) {
								break;
							}
						}
					}
				}

			}
			catch (Exception e)
			{
				Console.WriteLine("Unable to update adjustments for the patient. " + e.Message);
				success = false;
			}
			return success;
		}

		/// <summary>
		/// Providers with a zero balance are skipped. When editingFamily1 is false, the destination
		/// and source guarantors swap roles. The second adjustment is made only if the first
		/// succeeded.
		/// </summary>
		private bool CreateChangeForProvBalance(IPatientInfoDao patient, bool editingFamily1, ProviderBalanceDto provBalance)
		{
			bool success = true;
			string cProvID = provBalance.ProviderId;
			decimal ledgerTotal = provBalance.Balance;
			if (ledgerTotal != 0)
			{
				IPatientInfoDao destGuarantor = _destGuarRecDao;
				IPatientInfoDao sourceGuarantor = _sourceGuarRecDao;
				if (!editingFamily1)
				{
					destGuarantor = _sourceGuarRecDao;
					sourceGuarantor = _destGuarRecDao;
				}

				if(!CreateChangeAdjForProvider(patient, destGuarantor, sourceGuarantor, cProvID, ledgerTotal, true)) { 
					
					success = false;
				}

				if (success)
				{
					if(!CreateChangeAdjForProvider(patient,
						destGuarantor, sourceGuarantor, cProvID, ledgerTotal, false))
					{
						success = false;	
					}
				}
				
			}
			return success;
		}

		public bool CreateChangeAdjForProvider(IPatientInfoDao patient, 
			IPatientInfoDao destGuarantor, IPatientInfoDao sourceGuarantor, 
			string cProvID, decimal ledgerTotal, bool firstPass)
		{
	            
			IAdjustmentRecDao adjustmentRecDao = _unitOfWork.AdjustmentRec.NewAdjustmentRecord();
			adjustmentRecDao.CreateDate = _unitOfWork.Today;
			adjustmentRecDao.AdjustmentDate = _unitOfWork.Today;
			adjustmentRecDao.PatId = patient.PatId;
			adjustmentRecDao.History = false;
			adjustmentRecDao.ProvId = cProvID;
			adjustmentRecDao.OffsettingAdjustment = 1;
			// Example: a ledgerTotal of 200 gives +200 on the source guarantor on the first pass
			// and -200 on the destination guarantor on the second, so the two cancel.
			if (firstPass)
			{
				adjustmentRecDao.Amt = ledgerTotal;
				adjustmentRecDao.GuarId = sourceGuarantor.PatId;
			}
			else
			{
				adjustmentRecDao.Amt = -ledgerTotal;
				adjustmentRecDao.GuarId = destGuarantor.PatId;
			}


			

			// When the adjustment's guarantor is the patient's current guarantor, it is posted
			// under the guarantor's own patient id.
			if (adjustmentRecDao.GuarId == patient.GuarId)
				adjustmentRecDao.PatId = adjustmentRecDao.GuarId;

			// Positive amounts take the charge adjustment type option and all others take the
			// credit option; both default to 1.
			if (adjustmentRecDao.Amt > 0)
				adjustmentRecDao.AdjustmentOrder = (Byte)(_unitOfWork.OptionsProviderService.GetOptionValue(Rallato.Common.OptionKey.DefaultFamilyEditChargeAdjustmentTypeId, 1));
			else
				adjustmentRecDao.AdjustmentOrder = (Byte)(_unitOfWork.OptionsProviderService.GetOptionValue(Rallato.Common.OptionKey.DefaultFamilyEditCreditAdjustmentTypeId, 1));

			adjustmentRecDao.Insert(_unitOfWork.Connection);

			if (_linkAdjustmentId == 0)
				_linkAdjustmentId = adjustmentRecDao.AdjustmentId;

			UpdateTotals(adjustmentRecDao);

			// The returned result comes from the link step alone.
			bool success = AddOffsettingAdjustment(adjustmentRecDao);

			AddNoteToAdjustment(adjustmentRecDao, patient, sourceGuarantor);

			return success;
		}

		private bool AddOffsettingAdjustment(IAdjustmentRecDao adjustmentRecDao)
		{
			bool success = true;
			try
			{
				_unitOfWork.EntityLinkRecordDao.AddOffsettingAdjustment(adjustmentRecDao.AdjustmentId, _linkAdjustmentId, _unitOfWork.Connection);
			}
			catch (Exception e)
			{
				Console.WriteLine("Error adding offsetting Adjustment " + e.Message);
				success = false;
			}
			return success;
		}

		private void AddNoteToAdjustment(IAdjustmentRecDao adjustment, IPatientInfoDao patient, IPatientInfoDao sourceGuarantor)
		{
			String noteText = String.Empty;


			// Flavors other than the four listed leave the note text empty, but a note record is
			// still inserted.
			switch (_eEditFlavor)
			{
				case EPatientEditFlavor.keTwoFamilyMixPatientEdit:
				case EPatientEditFlavor.keFamilySplitPatientEdit:

					String name1 = !String.IsNullOrWhiteSpace(patient.MI) ? patient.LastName + ", " + patient.FirstName + " " + patient.MI
						: patient.LastName + ", " + patient.FirstName;

					String Name2 = !String.IsNullOrWhiteSpace(sourceGuarantor.MI) ? sourceGuarantor.FirstName + " " + sourceGuarantor.MI + " " + sourceGuarantor.LastName
						: sourceGuarantor.FirstName + " " + sourceGuarantor.LastName;

					noteText = "This offsetting adjustment was created during a family edit. "
								+ name1 + " was moved from the " + Name2
								+ " family. This adjustment can not be edited. If deleted, it will delete all offsetting adjustments created at the same time.";
					break;
				case EPatientEditFlavor.keDeletePatient:
				case EPatientEditFlavor.keDeleteFamily:
					noteText = "Deleted patient ";
					noteText += patient.Name_LFM;
					break;
			}

			// Add the Note
			IAdjustmentNoteRecordDao noteRecord = _unitOfWork.AdjustmentNoteRecordDao;
			noteRecord.NewAdjustmentNoteRecord();
			noteRecord.NoteId = adjustment.AdjustmentId;
			noteRecord.Text = noteText;
			noteRecord.Insert(_unitOfWork.Connection);
		}

		private void UpdateTotals(IAdjustmentRecDao adjustmentRec)
		{
			ITotalsRecordDao totalRec = _unitOfWork.TotalsRecord;
			totalRec.LoadTotalsRec(adjustmentRec.ProvId, _unitOfWork.Connection);


			// Positive amounts go to the charge adjustment totals. All others are added, still
			// negative, to the payment adjustment totals.
			if (adjustmentRec.Amt > 0)
			{
				totalRec.ChargesAdj += adjustmentRec.Amt;
				totalRec.ChargesadjYTD += adjustmentRec.Amt;
			}
			else
			{
				totalRec.PaymentsAdj += adjustmentRec.Amt;
				totalRec.PaymentsadjYTD += adjustmentRec.Amt;
			}

			totalRec.UpdateRecord(_unitOfWork.Connection);
		}
	}
}

/*
 * Holds one patient's running insurance figures during an estimate: benefits used and remaining
 * for primary and secondary coverage in this year and last year, deductibles met, and cached
 * benefit objects. The constructor copies used totals and deductibles from the patient record, and
 * callers then read and adjust them through the Get and Update pairs as estimates are applied.
 * PatientBenefits objects for each position are handed in through write-only setters and read back
 * with GetPatientBenefits. CleanMemory drops the record and the deductibles, so it has to be the
 * last call.
 */
using System.Collections.Generic;
using System.Linq;
using Rallato.Common.Claims;
using Rallato.Common.Insurance;
using Rallato.PORep.Misc.Guestimate;

namespace InsEstimator
{
	public class PatientData
	{
		/// <summary>
		/// Kept after construction because GetInsuranceBenefitsPat reads its PatId; CleanMemory
		/// sets it to null.
		/// </summary>
		public PatRecord _patientRecord;

		private readonly int _patId;

		/// <summary>
		/// The four remaining-benefit counters start at zero and change only through
		/// UpdatePatBenefitRemain, which subtracts from them.
		/// </summary>
		private decimal PrPatBenefitRemain;

		private decimal ScPatBenefitRemain;

		private decimal LastYearPrPatBenefitRemain;

		private decimal LastYearScPatBenefitRemain;

		/// <summary>
		/// Built lazily by GetInsuranceBenefitsPat, one per position and family flag, then reused
		/// for every later request.
		/// </summary>
		private InsuranceBenefits _patPrimaryInsuranceBenefits;

		private InsuranceBenefits _patSecondaryInsuranceBenefits;

		private InsuranceBenefits _famPrimaryInsuranceBenefits;

		private InsuranceBenefits _famSecondaryInsuranceBenefits;

		private PatientBenefits _primaryPatientBenefits;

		private PatientBenefits _secondaryPatientBenefits;

		/// <summary>
		/// Deductibles met, looked up by year, position, deductible type and benefit type; when
		/// more than one entry matches, the first one wins.
		/// </summary>
		private List<DeductibleEntry> deductibleList;

		/// <summary>
		/// The pending totals are zeroed in FillData and read, floored at zero, by
		/// IndividalPendingBenefits.
		/// </summary>
		private decimal _PrIndividalPendingBenefitsYTD;

		private decimal _PrIndividalPendingBenefitsLastYr;

		private decimal _ScIndividalPendingBenefitsYTD;

		private decimal _ScIndividalPendingBenefitsLastYr;

		/// <summary>
		/// Write-only; the value is read back through GetPatientBenefits.
		/// </summary>
		public PatientBenefits PrimaryPatientBenefits
		{
			set
			{
				_primaryPatientBenefits = value;
			}
		}

		public PatientBenefits SecondaryPatientBenefits
		{
			set
			{
				_secondaryPatientBenefits = value;
			}
		}

		/// <summary>
		/// Start from the record's values; PatientBenefits reads them once, when it is built.
		/// </summary>
		public decimal PatPrBenefitUsed { get; set; }

		public decimal PatScBenefitUsed { get; set; }

		public decimal LastYrPatPrBenefitUsed { get; set; }

		public decimal LastYrPatScBenefitUsed { get; set; }

		/// <summary>
		/// Returns null for any other position, or when the matching setter was never called.
		/// </summary>
		public PatientBenefits GetPatientBenefits(EInsurancePosition pos)
		{
			if (pos == EInsurancePosition.Primary)
			{
				return _primaryPatientBenefits;
			}
			if (pos == EInsurancePosition.Secondary)
			{
				return _secondaryPatientBenefits;
			}
			return null;
		}

		/// <summary>
		/// Loading happens at once, so the record must already hold the benefit and deductible
		/// figures.
		/// </summary>
		public PatientData(PatRecord patientRecord)
		{
			_patientRecord = patientRecord;
			_patId = patientRecord.PatId;
			FillData();
		}

		/// <summary>
		/// Afterwards, deductible reads give zero and updates start new entries from zero, and
		/// GetInsuranceBenefitsPat fails on the null record.
		/// </summary>
		public void CleanMemory()
		{
			deductibleList.Clear();
			_patientRecord = null;
		}

		private void FillData()
		{
			// Deductibles load first. The used figures are copied as values, so later updates
			// change only these copies and not the record.
			LoadDeductibles();
			_PrIndividalPendingBenefitsYTD = decimal.Zero;
			_PrIndividalPendingBenefitsLastYr = decimal.Zero;
			_ScIndividalPendingBenefitsYTD = decimal.Zero;
			_ScIndividalPendingBenefitsLastYr = decimal.Zero;
			PatPrBenefitUsed = _patientRecord.PrBenefits;
			PatScBenefitUsed = _patientRecord.ScBenefits;
			LastYrPatPrBenefitUsed = _patientRecord.PrBenefitsLastYr;
			LastYrPatScBenefitUsed = _patientRecord.ScBenefitsLastYr;
		}

		private void LoadDeductibles()
		{
			// Eighteen entries: primary and secondary each get standard, preventive and other
			// deductibles for lifetime, current year and previous year.
			deductibleList = new List<DeductibleEntry>();
			// Lifetime entries are keyed with the Lifetime benefit type, while current and last year
			// entries use Patient. Lookups must pass the matching type, or they read zero.
			deductibleList.Add(new DeductibleEntry(EInsurancePosition.Primary, EDeductibleType.Standard, EBenefitType.Lifetime, EInsYearFlag.LifeTime, _patientRecord.PrStdDedLT));
			deductibleList.Add(new DeductibleEntry(EInsurancePosition.Primary, EDeductibleType.Preventive, EBenefitType.Lifetime, EInsYearFlag.LifeTime, _patientRecord.PrPrvDedLT));
			deductibleList.Add(new DeductibleEntry(EInsurancePosition.Primary, EDeductibleType.Other, EBenefitType.Lifetime, EInsYearFlag.LifeTime, _patientRecord.PrOthDedLT));
			deductibleList.Add(new DeductibleEntry(EInsurancePosition.Secondary, EDeductibleType.Standard, EBenefitType.Lifetime, EInsYearFlag.LifeTime, _patientRecord.SecStdDedLT));
			deductibleList.Add(new DeductibleEntry(EInsurancePosition.Secondary, EDeductibleType.Preventive, EBenefitType.Lifetime, EInsYearFlag.LifeTime, _patientRecord.SecPrvDedLT));
			deductibleList.Add(new DeductibleEntry(EInsurancePosition.Secondary, EDeductibleType.Other, EBenefitType.Lifetime, EInsYearFlag.LifeTime, _patientRecord.SecOthDedLT));
			deductibleList.Add(new DeductibleEntry(EInsurancePosition.Primary, EDeductibleType.Standard, EBenefitType.Patient, EInsYearFlag.CurrentYear, _patientRecord.PrStdDed));
			deductibleList.Add(new DeductibleEntry(EInsurancePosition.Primary, EDeductibleType.Preventive, EBenefitType.Patient, EInsYearFlag.CurrentYear, _patientRecord.PrPrvDed));
			deductibleList.Add(new DeductibleEntry(EInsurancePosition.Primary, EDeductibleType.Other, EBenefitType.Patient, EInsYearFlag.CurrentYear, _patientRecord.PrOthDed));
			deductibleList.Add(new DeductibleEntry(EInsurancePosition.Secondary, EDeductibleType.Standard, EBenefitType.Patient, EInsYearFlag.CurrentYear, _patientRecord.ScStdDed));
			deductibleList.Add(new DeductibleEntry(EInsurancePosition.Secondary, EDeductibleType.Preventive, EBenefitType.Patient, EInsYearFlag.CurrentYear, _patientRecord.ScPrvDed));
			deductibleList.Add(new DeductibleEntry(EInsurancePosition.Secondary, EDeductibleType.Other, EBenefitType.Patient, EInsYearFlag.CurrentYear, _patientRecord.ScOthDed));
			deductibleList.Add(new DeductibleEntry(EInsurancePosition.Primary, EDeductibleType.Standard, EBenefitType.Patient, EInsYearFlag.PreviousYear, _patientRecord.PrStdDedLastYr));
			deductibleList.Add(new DeductibleEntry(EInsurancePosition.Primary, EDeductibleType.Preventive, EBenefitType.Patient, EInsYearFlag.PreviousYear, _patientRecord.PrPrvDedLastYr));
			deductibleList.Add(new DeductibleEntry(EInsurancePosition.Primary, EDeductibleType.Other, EBenefitType.Patient, EInsYearFlag.PreviousYear, _patientRecord.PrOthDedLastYr));
			deductibleList.Add(new DeductibleEntry(EInsurancePosition.Secondary, EDeductibleType.Standard, EBenefitType.Patient, EInsYearFlag.PreviousYear, _patientRecord.ScStdDedLastYr));
			deductibleList.Add(new DeductibleEntry(EInsurancePosition.Secondary, EDeductibleType.Preventive, EBenefitType.Patient, EInsYearFlag.PreviousYear, _patientRecord.ScPrvDedLastYr));
			deductibleList.Add(new DeductibleEntry(EInsurancePosition.Secondary, EDeductibleType.Other, EBenefitType.Patient, EInsYearFlag.PreviousYear, _patientRecord.ScOthDedLastYr));
		}

		/// <summary>
		/// Subtracts amount from the counter chosen by position and year. A negative amount adds,
		/// any other position changes nothing, and counters may go below zero.
		/// </summary>
		public void UpdatePatBenefitRemain(EInsurancePosition position, bool thisYear, decimal amount)
		{
			if (position == EInsurancePosition.Primary)
			{
				if (thisYear)
				{
					PrPatBenefitRemain -= amount;
				}
				else
				{
					LastYearPrPatBenefitRemain -= amount;
				}
			}
			else if (position == EInsurancePosition.Secondary)
			{
				if (thisYear)
				{
					ScPatBenefitRemain -= amount;
				}
				else
				{
					LastYearScPatBenefitRemain -= amount;
				}
			}
		}

		/// <summary>
		/// Reads the counter that UpdatePatBenefitRemain changes; any position other than primary
		/// or secondary gives 0.
		/// </summary>
		public decimal GetPatBenefitRemain(EInsurancePosition position, bool thisYear)
		{
			decimal result = default(decimal);
			if (position == EInsurancePosition.Primary)
			{
				if (thisYear)
				{
					result = PrPatBenefitRemain;
				}
				else
				{
					result = LastYearPrPatBenefitRemain;
				}
			}
			else if (position == EInsurancePosition.Secondary)
			{
				if (thisYear)
				{
					result = ScPatBenefitRemain;
				}
				else
				{
					result = LastYearScPatBenefitRemain;
				}
			}
			return result;
		}

		public decimal GetDeductibleMet(EInsYearFlag yearflag, EInsurancePosition pos, EDeductibleType deductibleType, EBenefitType benType)
		{
			// First entry matching all four keys, or 0 when none does. For example,
			// UpdateDeductibleMet(CurrentYear, Primary, Standard, Patient, 50) on an entry holding
			// 25 makes this return 75.
			return deductibleList.FirstOrDefault((DeductibleEntry d) => d.YearFlag == yearflag && d.Position == pos && d.DeductibleType == deductibleType && d.BenefitType == benType)?.Value ?? decimal.Zero;
		}

		public void UpdateDeductibleMet(EInsYearFlag yearflag, EInsurancePosition pos, EDeductibleType deductibleType, EBenefitType benType, decimal amount)
		{
			DeductibleEntry deductibleEntry = deductibleList.FirstOrDefault((DeductibleEntry d) => d.YearFlag == yearflag && d.Position == pos && d.DeductibleType == deductibleType && d.BenefitType == benType);
			// A key combination that is missing gets a new zero entry, so the amount is kept and
			// the next GetDeductibleMet with the same keys finds it.
			if (deductibleEntry == null)
			{
				deductibleEntry = new DeductibleEntry(pos, deductibleType, benType, yearflag, decimal.Zero);
				deductibleList.Add(deductibleEntry);
			}
			deductibleEntry.Value += amount;
		}

		/// <summary>
		/// Used benefits for the position and year, floored at 0 so a negative stored total reads
		/// as nothing used; other positions give 0.
		/// </summary>
		private decimal IndividalBenefitsUsed(bool thisYear, EInsurancePosition position)
		{
			decimal num = default(decimal);
			if (thisYear)
			{
				if (position == EInsurancePosition.Primary)
				{
					num = PatPrBenefitUsed;
				}
				else if (position == EInsurancePosition.Secondary)
				{
					num = PatScBenefitUsed;
				}
			}
			else if (position == EInsurancePosition.Primary)
			{
				num = LastYrPatPrBenefitUsed;
			}
			else if (position == EInsurancePosition.Secondary)
			{
				num = LastYrPatScBenefitUsed;
			}
			if (num < decimal.Zero)
			{
				num = default(decimal);
			}
			return num;
		}

		/// <summary>
		/// Adds to the used total without clamping, so negative amounts reduce it. PatientBenefits
		/// objects already built keep the values they computed.
		/// </summary>
		public void UpdateIndividalBenefitsUsed(bool thisYear, EInsurancePosition position, decimal amountUsed)
		{
			if (thisYear)
			{
				if (position == EInsurancePosition.Primary)
				{
					PatPrBenefitUsed += amountUsed;
				}
				else if (position == EInsurancePosition.Secondary)
				{
					PatScBenefitUsed += amountUsed;
				}
			}
			else if (position == EInsurancePosition.Primary)
			{
				LastYrPatPrBenefitUsed += amountUsed;
			}
			else if (position == EInsurancePosition.Secondary)
			{
				LastYrPatScBenefitUsed += amountUsed;
			}
		}

		/// <summary>
		/// Uses the same selection and zero floor as IndividalBenefitsUsed, over the pending totals
		/// that FillData sets to zero.
		/// </summary>
		private decimal IndividalPendingBenefits(bool thisYear, EInsurancePosition position)
		{
			decimal num = default(decimal);
			if (thisYear)
			{
				if (position == EInsurancePosition.Primary)
				{
					num = _PrIndividalPendingBenefitsYTD;
				}
				else if (position == EInsurancePosition.Secondary)
				{
					num = _ScIndividalPendingBenefitsYTD;
				}
			}
			else if (position == EInsurancePosition.Primary)
			{
				num = _PrIndividalPendingBenefitsLastYr;
			}
			else if (position == EInsurancePosition.Secondary)
			{
				num = _ScIndividalPendingBenefitsLastYr;
			}
			if (num < decimal.Zero)
			{
				num = default(decimal);
			}
			return num;
		}

		/// <summary>
		/// Returns the cached benefits for this position and family flag, building it on first
		/// request from the estimator's pending year-to-date amount and the patient's single
		/// estimator.
		/// </summary>
		public IInsuranceBenefits GetInsuranceBenefitsPat(InsuranceEstimator insEstimator, EInsurancePosition position, bool familyFlag)
		{
			// Both estimator calls run on every request, but their results are used only when
			// nothing is cached yet, so a later call with a different estimator still gets the
			// first object.
			decimal pendingInsEstYTD = insEstimator.GetSinglePendingInsEstYTD(position, familyFlag);
			SingleInsuranceEstimator patSingleInsEstimator = insEstimator.GetPatSingleInsEstimator(_patientRecord.PatId, position);
			if (position == EInsurancePosition.Primary)
			{
				if (familyFlag)
				{
					if (_famPrimaryInsuranceBenefits == null)
					{
						_famPrimaryInsuranceBenefits = new InsuranceBenefits(patSingleInsEstimator, position, familyFlag, this, pendingInsEstYTD);
					}
					return _famPrimaryInsuranceBenefits;
				}
				if (_patPrimaryInsuranceBenefits == null)
				{
					_patPrimaryInsuranceBenefits = new InsuranceBenefits(patSingleInsEstimator, position, familyFlag, this, pendingInsEstYTD);
				}
				return _patPrimaryInsuranceBenefits;
			}
			if (position == EInsurancePosition.Secondary)
			{
				if (familyFlag)
				{
					if (_famSecondaryInsuranceBenefits == null)
					{
						_famSecondaryInsuranceBenefits = new InsuranceBenefits(patSingleInsEstimator, position, familyFlag, this, pendingInsEstYTD);
					}
					return _famSecondaryInsuranceBenefits;
				}
				if (_patSecondaryInsuranceBenefits == null)
				{
					_patSecondaryInsuranceBenefits = new InsuranceBenefits(patSingleInsEstimator, position, familyFlag, this, pendingInsEstYTD);
				}
				return _patSecondaryInsuranceBenefits;
			}
			// Positions other than primary and secondary get a new empty object each time, and it
			// is never cached.
			return new InsuranceBenefits();
		}
	}
}

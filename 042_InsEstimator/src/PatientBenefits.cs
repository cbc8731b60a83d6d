/*
 * Works out one insurance position's individual benefit maximum and what is left of it this year
 * and last year, from plan data and the patient's used totals. All values are fixed at
 * construction, so later changes to the patient's totals do not reach them.
 */
using System;
using Rallato.Common.Insurance;

namespace InsEstimator
{
	public class PatientBenefits
	{
		public decimal InsIndBenefitMax { get; }

		public decimal LastYrPatBenefitRemaining { get; }

		public decimal PatBenefitRemaining { get; }

		public bool PrimaryInsuranceFlag { get; }

		public PatientBenefits(PatientData patientData, bool primaryInsuranceFlag, InsPlanData insPlanData, bool useDentalPlanMaximums)
		{
			PrimaryInsuranceFlag = primaryInsuranceFlag;
			this.InsIndBenefitMax = insPlanData.InsIndBenefitMax;
			// A zero or negative plan maximum, or maximums switched off, means no cap.
			if (this.InsIndBenefitMax <= decimal.Zero || !useDentalPlanMaximums)
			{
				this.InsIndBenefitMax = Constants.UnlimitedBenefits;
			}
			if (primaryInsuranceFlag)
			{
				// Floored at zero: a 1500 maximum with 1800 used leaves 0, not -300.
				LastYrPatBenefitRemaining = Math.Max(decimal.Zero, this.InsIndBenefitMax - patientData.LastYrPatPrBenefitUsed);
				PatBenefitRemaining = Math.Max(decimal.Zero, this.InsIndBenefitMax - patientData.PatPrBenefitUsed);
			}
			else
			{
				LastYrPatBenefitRemaining = Math.Max(decimal.Zero, this.InsIndBenefitMax - patientData.LastYrPatScBenefitUsed);
				PatBenefitRemaining = Math.Max(decimal.Zero, this.InsIndBenefitMax - patientData.PatScBenefitUsed);
			}
		}
	}
}

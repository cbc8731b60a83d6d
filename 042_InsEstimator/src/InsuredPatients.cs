/*
 * Keeps the insured patients of one subscriber together with family-level benefit totals worked
 * out once from the plan and subscriber data. The constructor fixes the family maximum and the
 * clamped remaining amounts for this year and last year. AddPatient builds each patient's primary
 * and secondary benefits before storing it. Lookups by patient id go through PatientIndex, whose
 * -1 result GetPatientByIndex turns into null.
 */
using System.Collections.Generic;
using Rallato.Common.Insurance;
using Rallato.PORep.Misc.Guestimate;

namespace InsEstimator
{
    public class InsuredPatients
    {

        private readonly List<PatientData> _patientList;
        private readonly decimal _famBenefitRemaining;
        private readonly decimal _lastYrFamBenefitRemaining;


        public InsuredPatients(SubscriberData subscriberDat, InsPlanData insPlanData, bool useDentalPlanMaximums)
        {
            _patientList = new List<PatientData>();
            InsFamBenefitMax = insPlanData.InsFamBenefitMax;
            // A maximum of zero or less, or plan maximums being switched off, both mean the family
            // limit is Constants.UnlimitedBenefits.
            if ((InsFamBenefitMax <= 0) || !useDentalPlanMaximums)
            {
                InsFamBenefitMax = Constants.UnlimitedBenefits;
            }

            // Remaining never goes below zero, so overuse gives no negative balance: a 1500
            // maximum with 1800 used gives -300, which is then set to 0.
            _lastYrFamBenefitRemaining = InsFamBenefitMax - subscriberDat.LastYrFamBenefitUsed;
            if (LastYrFamBenefitRemaining < 0)
            {
                _lastYrFamBenefitRemaining = 0;
            }
            _famBenefitRemaining = InsFamBenefitMax - subscriberDat.FamBenefitUsed;
            if (FamBenefitRemaining < 0)
            {
                _famBenefitRemaining = 0;
            }
            // Unlike the remaining amounts, this is the raw used figure and is not clamped.
            FamilyPaidBenefits = subscriberDat.FamBenefitUsed; 
        }


        public void AddPatient(PatRecord patRec, InsPlanData insPlanData, bool useDentalPlanMaximums)
        {
            var data = new PatientData(patRec);
            // Primary benefits must be assigned before GetPatientBenefits(Primary) can read them;
            // each remaining amount is then passed back negated, the current-year one with true
            // and last year's with false.
            data.PrimaryPatientBenefits = new PatientBenefits(data, true, insPlanData, useDentalPlanMaximums);
            data.UpdatePatBenefitRemain(EInsurancePosition.Primary, true,
                -data.GetPatientBenefits(EInsurancePosition.Primary).PatBenefitRemaining);
            data.UpdatePatBenefitRemain(EInsurancePosition.Primary, false,
                -data.GetPatientBenefits(EInsurancePosition.Primary).LastYrPatBenefitRemaining);
            data.SecondaryPatientBenefits = new PatientBenefits(data, false, insPlanData, useDentalPlanMaximums);
            data.UpdatePatBenefitRemain(EInsurancePosition.Secondary, true,
                -data.GetPatientBenefits(EInsurancePosition.Secondary).PatBenefitRemaining);
            data.UpdatePatBenefitRemain(EInsurancePosition.Secondary, false,
                -data.GetPatientBenefits(EInsurancePosition.Secondary).LastYrPatBenefitRemaining);
            _patientList.Add(data);
        }

        public void CleanMemory()
        {
            foreach (var patientData in _patientList)
            {
                patientData.CleanMemory();
            }
            // After this the list is empty, so every id lookup fails until patients are added
            // again.
            _patientList.Clear();
        }

        public bool IsPatientInList(int patId)
        {
            bool foundPat = false;
            if (PatientIndex(patId) > -1)
            {
                foundPat = true;
            }
            return foundPat;
        }

        /// <summary>
        /// Linear search by patient id that returns the first match, or -1 when there is no match
        /// or no list.
        /// </summary>
        public int PatientIndex(int patId)
        {
            int foundIndex = -1;
            if (_patientList != null)
            {
                for (int index = 0; index < _patientList.Count; index++)
                {
                    if (_patientList[index]._patientRecord.PatId == patId)
                    {
                        foundIndex = index;
                        index = _patientList.Count;     // to exit loop
                    }
                }
            }
            return foundIndex;
        }

        public PatientData GetPatientByIndex(int index)
        {
            // An index out of range, including the -1 from PatientIndex, gives null rather than
            // throwing.
            if ((index < 0) || (index >= _patientList.Count))
            {
                return null;
            }
            return _patientList[index];
        }

        /// <summary>
        /// Returns null for an unknown id.
        /// </summary>
        public PatientData GetPatientById(int patId)
        {
            var index = PatientIndex(patId);
            return GetPatientByIndex(index);
        }

        public decimal FamilyPaidBenefits { get; }

        public decimal InsFamBenefitMax { get; }

        public decimal LastYrFamBenefitRemaining => _lastYrFamBenefitRemaining;

        public decimal FamBenefitRemaining => _famBenefitRemaining;
    }
}

/*
 * Extension methods over IInsuranceDedMax that turn carrier limits and met totals into an estimate
 * of what the carrier still owes, and that post an amount against one record and its family
 * matches in a list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rallato.PORep.Insurance
{
    public static class InsuranceExtenstionMethods
    {
        public static bool HasRequirement(this IInsuranceDedMax dedMax)
        {
            return dedMax.Indvannualamount != decimal.Zero ||
                dedMax.Familyannualamount != decimal.Zero || dedMax.Indivlifetimeamount != decimal.Zero;
        }

        /// <summary>
        /// Starts from the individual annual remainder and caps it by the family and lifetime
        /// remainders where those limits are above zero; when the individual limit is zero the next
        /// limit replaces it instead of capping. Individual 50 with 20 met and family 150 with 140
        /// met gives min(30, 10) = 10, while individual 0 and family 150 with 100 met gives 50.
        /// </summary>
        public static decimal GetBenefitOwed(this IInsuranceDedMax dedMax, bool isMaximum)
        {
            var famCarrierAmount = dedMax.Familyannualamount;
            var indLifeCarrierAmount = dedMax.Indivlifetimeamount;
            var indAnnualCarrierAmount = dedMax.Indvannualamount;
            var famOwed = famCarrierAmount - dedMax.EstFamilyAnnualmet;
            var indLifeOwed = indLifeCarrierAmount - dedMax.Indivlifetimemet;
            var indAnnualOwed = indAnnualCarrierAmount - dedMax.Indivannualmet;
            //Our benefitsOwed is calculated via the carrier's maximum/deductibles and is the amount
            //the carrier will pay out to the patient
            var benefitsOwed = Math.Max(0, indAnnualOwed);
            if (famCarrierAmount > 0)
            {
                if (indAnnualCarrierAmount == 0)                
                    benefitsOwed = famOwed;                
                benefitsOwed = Math.Max(0, Math.Min(benefitsOwed, famOwed));
            }
            if (indLifeCarrierAmount > 0)
            {
                if (indAnnualCarrierAmount == 0 && famCarrierAmount == 0)                
                    benefitsOwed = indLifeOwed;                
                benefitsOwed = Math.Max(0, Math.Min(benefitsOwed, indLifeOwed));
            }
            // A maximum with no configured amounts would otherwise report zero owed, so it returns
            // a very large positive decimal built from the top bit of the high word instead.
            if (isMaximum && benefitsOwed == 0 && !dedMax.HasRequirement())
            {                
                benefitsOwed = new decimal(0, 0, int.MinValue, false, 0);                
            }            
            return benefitsOwed; //Estimated owed (Carrier)
        }

        /// <summary>
        /// Adds the amount to the edited record's individual annual and lifetime met, then to the
        /// estimated family met of each list record with the same definition id, insured id and
        /// year flag, the edited record included if it is in the list; a null list or record throws
        /// ArgumentNullException.
        /// </summary>
        public static void UpdateOwed(this List<IInsuranceDedMax> myList, IInsuranceDedMax editingWhom, decimal amount)
        {
            if (myList == null)
                throw new ArgumentNullException("myList");
            if (editingWhom == null)
                throw new ArgumentNullException("editingWhom");
            editingWhom.Indivannualmet = editingWhom.Indivannualmet + amount;
            editingWhom.Indivlifetimemet = editingWhom.Indivlifetimemet + amount;

            //edge case where we need to update the estimated amount for families, but not individuals
            foreach (var relevantRec in myList.Where(d => d.Dedmaxdefid == editingWhom.Dedmaxdefid && d.InsuredId == editingWhom.InsuredId && d.YearFlag == editingWhom.YearFlag))
            {
                relevantRec.EstFamilyAnnualmet = relevantRec.EstFamilyAnnualmet + amount;
            }
        }
    }
}

/*
 * Defines the shared shape of deductible and maximum rows, plus the maximum row itself. The base
 * class holds the amounts, ids and flags. Its Description setter tracks edits for rows that are
 * neither permanent nor legacy: it sets IsDirty, marks the text with a trailing asterisk and keeps
 * the unmarked text in HiddenSort. The maximum class mirrors the deductible class, with two
 * constructors, a method that creates a linked previous-year copy and a method that pulls
 * requirements from another row.
 */
using System;
using Rallato.Common.Insurance;
using Rallato.PORep.Insurance;

namespace InsuranceCoverage.Helper
{
    public class InsPlanCoverageMaxDedBase
    {
        public int DedMaxDefId { get; set; }

        public bool IsPermanent { get; set; }

        private string _description;

        public bool IsDirty { get; set; }

        public string HiddenSort { get; set; }

        public string Description
        {
            get { return _description; }
            set
            {
                // The value must not be null; surrounding spaces are always removed, even for
                // permanent or legacy rows.
                var trimmedValue = value.Trim();

                // Permanent and legacy rows only take the trimmed text; they never become dirty
                // here and never get an asterisk or a new HiddenSort.
                if (!IsPermanent && IsLegacy == false)
                {
                    // The ordinal comparison is made against stored text that may already end in
                    // '*'. With "Basic*" stored, setting "Basic" counts as a change and yields
                    // "Basic*" again with IsDirty true, while setting "Basic*" changes nothing.
                    if (string.CompareOrdinal(_description, trimmedValue) != 0)
                    {
                        _description = trimmedValue;
                        // HiddenSort takes the text before the asterisk is added, so the sort key
                        // is the plain description.
                        HiddenSort = _description;

                        // The length check keeps an empty description empty instead of turning it
                        // into "*".
                        if (_description.Length > 0 && _description[_description.Length - 1] != '*')
                            _description += "*";

                        IsDirty = true;
                    }
                }
                else
                    _description = trimmedValue;
            }
        }

        /// <summary>
        /// Patient maximums
        /// </summary>
        public decimal IndividualAnnualRequired { get; set; }

        public decimal IndividualAnnualMet { get; set; }

        public decimal IndividualLifetimeRequired { get; set; }

        public decimal IndividualLifetimeMet { get; set; }

        /// <summary>
        /// Family or subscriber annual maximums
        /// </summary>
        public decimal FamilyAnnualRequired { get; set; }

        public decimal FamilyAnnualMet { get; set; }

        public bool IsLegacy { get; set; }

        public int PlanId { get; set; }

        public int PatientId { get; set; }

        public int InsuredId { get; set; }

        public bool IsCurrentYear { get; set; }

        public bool IsOutOfNetwork { get; set; }

        /// <summary>
        /// Holds the paired row of the other year, which the previous-year methods set on both
        /// rows; it is typed as object, so readers must cast it.
        /// </summary>
        public object LinkedObject { get; set; }
    }

    public class InsPlanCoverageMaximumAmounts : InsPlanCoverageMaxDedBase
    {
        public InsPlanCoverageMaximumAmounts()
        {
        }

        public InsPlanCoverageMaximumAmounts(
            int dedMaxDefId,
            bool isPermanent,
            string hiddenSort,
            string description,
            decimal individualAnnualRequired,
            decimal individualAnnualMet,
            decimal individualLifetimeRequired,
            decimal individualLifetimeMet,
            decimal familyAnnualRequired,
            decimal familyAnnualMet,
            int planId,
            bool isLegacy,
            bool isCurrentYear,
            int patientId,
            int insuredId,
            bool isOutOfNetwork)
        {
            IsCurrentYear = isCurrentYear;
            IsLegacy = isLegacy;
            DedMaxDefId = dedMaxDefId;
            IsPermanent = isPermanent;
            Description = description;
            IndividualAnnualRequired = individualAnnualRequired;
            IndividualAnnualMet = individualAnnualMet;
            IndividualLifetimeRequired = individualLifetimeRequired;
            IndividualLifetimeMet = individualLifetimeMet;
            FamilyAnnualRequired = familyAnnualRequired;
            FamilyAnnualMet = familyAnnualMet;
            HiddenSort = hiddenSort;
            PlanId = planId;
            PatientId = patientId;
            InsuredId = insuredId;
            IsOutOfNetwork = isOutOfNetwork;
        }

        /// <summary>
        /// Uses the same field mapping as the deductible constructor, with IsPermanent and IsLegacy
        /// set before Description so the setter sees them.
        /// </summary>
        public InsPlanCoverageMaximumAmounts(InsuranceMaximum insuranceMaximum)
        {
            IsCurrentYear = insuranceMaximum.YearFlag == EInsYearFlag.CurrentYear;
            IsLegacy = insuranceMaximum.Islegacy;
            DedMaxDefId = insuranceMaximum.Dedmaxdefid;
            IsPermanent = insuranceMaximum.Planid == 0;
            Description = insuranceMaximum.Description;
            IndividualAnnualRequired = insuranceMaximum.Indvannualamount;
            IndividualAnnualMet = insuranceMaximum.Indivannualmet;
            IndividualLifetimeRequired = insuranceMaximum.Indivlifetimeamount;
            IndividualLifetimeMet = insuranceMaximum.Indivlifetimemet;
            FamilyAnnualRequired = insuranceMaximum.Familyannualamount;
            FamilyAnnualMet = insuranceMaximum.FamilyAnnualMet;
            PlanId = insuranceMaximum.Planid;
            InsuredId = insuranceMaximum.InsuredId;

            // Every legacy maximum gets the "!1" prefix whatever its description, unlike
            // deductibles, which rank three named descriptions.
            if (IsLegacy)
                HiddenSort = "!1" + insuranceMaximum.Description;
        }
        /// <summary>
        /// The copy keeps all values but has IsCurrentYear false, and the explicit HiddenSort
        /// overrides the key its Description setter derived; both rows then point at each other.
        /// </summary>
        public InsPlanCoverageMaximumAmounts GetPreviousYearMaximumForAdd()
        {
            InsPlanCoverageMaximumAmounts prevYear = new InsPlanCoverageMaximumAmounts(
                DedMaxDefId,
                IsPermanent,
                HiddenSort,
                Description,
                IndividualAnnualRequired,
                IndividualAnnualMet,
                IndividualLifetimeRequired,
                IndividualLifetimeMet,
                FamilyAnnualRequired,
                FamilyAnnualMet,
                PlanId,
                IsLegacy,
                false,
                PatientId,
                InsuredId,
                IsOutOfNetwork);

            prevYear.LinkedObject = this;
            LinkedObject = prevYear;

            return prevYear;
        }

        /// <summary>
        /// Only the description and the annual required amounts are taken from source. A changed
        /// description on a plan-specific non-legacy row sets IsDirty.
        /// </summary>
        public void UpdateRequirementsForPreviousYearMaximum(InsPlanCoverageMaximumAmounts source)
        {
            Description = source.Description;
            IndividualAnnualRequired = source.IndividualAnnualRequired;
            FamilyAnnualRequired = source.FamilyAnnualRequired;
        }
    }
}

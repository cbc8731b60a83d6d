/*
 * Builds editable deductible rows from explicit values or from a stored InsuranceDeductible, and
 * pairs a current-year row with a previous-year copy. Each constructor assigns IsPermanent and
 * IsLegacy before Description, because the inherited Description setter reads both flags. Those
 * flags decide whether the setter only trims the text or also marks the row dirty, copies the text
 * into HiddenSort and appends an asterisk. The two rows of a pair reference each other through
 * LinkedObject.
 */
using Rallato.Common.Insurance;
using Rallato.PORep.Insurance;

namespace InsuranceCoverage.Helper
{
    public class InsPlanCoverageDeductibleAmounts : InsPlanCoverageMaxDedBase
    {
        public InsPlanCoverageDeductibleAmounts()
        {
        }
        /// <summary>
        /// Description must not be null, because its setter trims it. For a plan-specific,
        /// non-legacy row, the setter compares against a field that is still null, so the new row
        /// always ends up with IsDirty true and, for non-empty text, a trailing asterisk.
        /// HiddenSort is assigned after Description, so the passed hiddenSort replaces the text the
        /// setter stored there.
        /// </summary>
        public InsPlanCoverageDeductibleAmounts(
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

        public InsPlanCoverageDeductibleAmounts(InsuranceDeductible insuranceDeductible)
        {
            IsCurrentYear = insuranceDeductible.YearFlag == EInsYearFlag.CurrentYear;
            IsLegacy = insuranceDeductible.Islegacy;
            DedMaxDefId = insuranceDeductible.Dedmaxdefid;
            // A zero plan id makes the row permanent, and then the Description setter only trims.
            IsPermanent = insuranceDeductible.Planid == 0;
            Description = insuranceDeductible.Description;
            IndividualAnnualRequired = insuranceDeductible.Indvannualamount;
            IndividualAnnualMet = insuranceDeductible.Indivannualmet;
            IndividualLifetimeRequired = insuranceDeductible.Indivlifetimeamount;
            IndividualLifetimeMet = insuranceDeductible.Indivlifetimemet;
            FamilyAnnualRequired = insuranceDeductible.Familyannualamount;
            FamilyAnnualMet = insuranceDeductible.FamilyAnnualMet;
            PlanId = insuranceDeductible.Planid;
            InsuredId = insuranceDeductible.InsuredId;

            // For legacy rows, the three known descriptions get keys that start with '!', such as
            // "!1Standard". In an ordinal sort these keys come ahead of descriptions that start
            // with a letter or digit, in the order Standard, Preventive, Other. Any other legacy
            // description leaves HiddenSort unset.
            if (IsLegacy)
            {
                switch (insuranceDeductible.Description)
                {
                    case "Standard":
                        HiddenSort = "!1" + insuranceDeductible.Description;
                        break;
                    case "Preventive":
                        HiddenSort = "!2" + insuranceDeductible.Description;
                        break;
                    case "Other":
                        HiddenSort = "!3" + insuranceDeductible.Description;
                        break;
                }
            }
        }
        /// <summary>
        /// Copies every value with IsCurrentYear false and links both rows through LinkedObject.
        /// The setter does not double an asterisk already in Description.
        /// </summary>
        public InsPlanCoverageDeductibleAmounts GetPreviousYearDeductibleForAdd()
        {
            InsPlanCoverageDeductibleAmounts prevYear = new InsPlanCoverageDeductibleAmounts(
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
        /// Only the description and the two annual required amounts are copied; met and lifetime
        /// amounts stay unchanged.
        /// </summary>
        public void UpdateRequirementsForPreviousYearDeductible(InsPlanCoverageDeductibleAmounts source)
        {
            Description = source.Description;
            IndividualAnnualRequired = source.IndividualAnnualRequired;
            FamilyAnnualRequired = source.FamilyAnnualRequired;
        }
    }
}

using Rallato.PORep;
using Rallato.PORep.ViewBasedClasses;

namespace Rallato.POAssist
{
    /// <summary>
    /// The insurance plan behind one of a patient's insured links (admin.v_insured to
    /// admin.v_insurance_plans): the carrier's name, group and address. No link (id 0) or an id that
    /// no row holds gives empty parts.
    /// </summary>
    public partial class InsurancePlan
    {
        public InsurancePlan()
        {
        }

        public InsurancePlan(int insuredId)
        {
            if (insuredId == 0)
                return;
            v_InsuredRec insured = new v_InsuredRec(insuredId);
            if (insured.Ins_plan_id == 0)
                return;
            v_InsurancePlan plan = new v_InsurancePlan(insured.Ins_plan_id);
            PlanId = plan.Ins_id;
            CompanyName = plan.Ins_co_name ?? string.Empty;
            GroupName = plan.Group_name ?? string.Empty;
            GroupNum = plan.Group_number ?? string.Empty;
            CompanyStreet = plan.Address_line1 ?? string.Empty;
            CompanyStreet2 = plan.Address_line2 ?? string.Empty;
            CompanyCity = plan.City ?? string.Empty;
            CompanyState = plan.State ?? string.Empty;
            CompanyZip = plan.Zipcode ?? string.Empty;
            PhoneNumber = plan.Phone ?? string.Empty;
            PhoneExt = plan.Phone_ext ?? string.Empty;
            Contact = plan.Contact ?? string.Empty;
            ClaimFormat = new InsCarrierRecord(plan.Ins_id).ClaimFormat;
        }

        public int PlanId { get; set; }

        public string CompanyName { get; set; } = string.Empty;

        public string GroupName { get; set; } = string.Empty;

        public string GroupNum { get; set; } = string.Empty;

        public string CompanyStreet { get; set; } = string.Empty;

        public string CompanyStreet2 { get; set; } = string.Empty;

        public string CompanyCity { get; set; } = string.Empty;

        public string CompanyState { get; set; } = string.Empty;

        public string CompanyZip { get; set; } = string.Empty;

        public string PhoneNumber { get; set; } = string.Empty;

        public string PhoneExt { get; set; } = string.Empty;

        public string Contact { get; set; } = string.Empty;

        /// <summary>The carrier's claim format (a claim format definition's id; admin.inscarrier claimfmt).</summary>
        public short ClaimFormat { get; set; }
    }
}

using Rallato.PORep.ViewBasedClasses;

namespace Rallato.POAssist
{
    /// <summary>
    /// The subscribers of the patient's insurances: the insured party of each insured link (admin.v_insured),
    /// as the WebSync insurance review (224) shows them; an invalid patient when there is no link.
    /// </summary>
    public partial class Patient
    {
        public Patient PrimaryDentalInsuranceSubscriber => Subscriber(Details.Primdentalinsuredid);

        public Patient SecondaryDentalInsuranceSubscriber => Subscriber(Details.Secdentalinsuredid);

        public Patient PrimaryMedicalInsuranceSubscriber => Subscriber(Details.Primmedicalinsuredid);

        public Patient SecondaryMedicalInsuranceSubscriber => Subscriber(Details.Secmedicalinsuredid);

        private static Patient Subscriber(int insuredId)
        {
            return insuredId == 0 ? new Patient() : new Patient(new v_InsuredRec(insuredId).Ins_party_id);
        }
    }
}

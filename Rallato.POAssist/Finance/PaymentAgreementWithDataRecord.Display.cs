using Rallato.Common.Patient;

namespace Rallato.POAssist.Finance
{
    /// <summary>
    /// The guarantor's name and phone numbers as the Payment Agreement Manager's list (118) shows them.
    /// </summary>
    public partial class PaymentAgreementWithDataRecord
    {
        public string Name_LFM
        {
            get
            {
                string name = Lastname + ", " + Firstname + " ";
                if (!string.IsNullOrEmpty(Mi))
                {
                    name += Mi + ".";
                }
                return name.Trim();
            }
        }

        public string PhoneStr => Phone?.Trim().FormatPhone();

        public string WorkPhoneStr => Workphone?.Trim().FormatPhone();

        public string MobilePhoneStr => MobilePhone?.Trim().FormatPhone();
    }
}

using Brivino.Core.Entities;

namespace Rallato.Common
{
    /// <summary>
    /// Data id of the DorroRix (Pelnero Pay) payment service: the patient, receipt, payment and
    /// signature records a call is about, and the settings id its Worldpay credentials are kept under.
    /// </summary>
    public class DorroRixDataId : IDataId
    {
        public DorroRixDataId() : this(false)
        {
        }

        public DorroRixDataId(bool isNew)
        {
            IsNew = isNew;
        }

        public bool IsNew { get; }
        public int PatientId { get; set; }
        public int ReceiptId { get; set; }
        public int PaymentRecordId { get; set; }
        public int SignatureId { get; set; }

        public string SettingsId
        {
            get { return "DorroRix"; }
        }
    }
}

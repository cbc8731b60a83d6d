using Brivino.Core.Entities;

namespace Rallato.Common
{
    /// <summary>
    /// Data id of Request to Pay (payment requests sent by text): the patient a request is for and
    /// the settings id its Worldpay credentials are kept under.
    /// </summary>
    public class RequestToPayDataId : IDataId
    {
        public bool IsNew { get; set; }
        public int PatientId { get; set; }

        public string SettingsId
        {
            get { return "RequestToPay"; }
        }
    }
}

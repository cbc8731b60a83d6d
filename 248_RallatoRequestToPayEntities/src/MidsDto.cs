/*
 * Carries account, acceptor, terminal and registration identifiers as a data contract whose
 * members serialize under camelCase names. RequestToPayRequest nests it under the "midsdto" key.
 */
using System.Runtime.Serialization;

namespace Rallato.RequestToPay.Entities
{
    [DataContract]
    public class MidsDto
    {
        [DataMember(Name = "practiceDataServiceId")]
        public string PracticeDataServiceId { get; set; }
        [DataMember(Name = "accountToken")]
        public string AccountToken { get; set; }
        [DataMember(Name = "accountId")]
        public string AccountId { get; set; }
        [DataMember(Name = "acceptorId")]
        public string AcceptorId { get; set; }
        [DataMember(Name = "terminalId")]
        public string TerminalId { get; set; }
        [DataMember(Name = "midRegistrationId")]
        public string MidRegistrationId { get; set; }
    }
}

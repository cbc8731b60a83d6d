/*
 * Serializes a Sender's name and phone from the wrapped object. The address is a separate
 * AddressSubmission set by the caller, not read from the Sender.
 */
using System.Runtime.Serialization;

namespace Pelnero.BillingStatements.Entities.Submission
{
    [DataContract]
    public class SenderSubmission
    {
        private readonly Sender sender;

        public SenderSubmission(Sender sender) => this.sender = sender;

        [DataMember(Name = "name")]
        public string Name => this.sender.Name;

        [DataMember(Name = "address")]
        public AddressSubmission Address { get; set; }
      
        [DataMember(Name = "phone")]
        public string Phone => this.sender.Phone;
    }
}

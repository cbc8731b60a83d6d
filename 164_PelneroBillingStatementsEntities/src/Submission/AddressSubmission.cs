/*
 * Serializes an Address under the contract name address, reading each value from the wrapped
 * Address when it is serialized. addressLine2 is omitted when it is null, and the zip is passed
 * through the FormatZip extension.
 */
using System.Runtime.Serialization;
using Rallato.Common.Patient;

namespace Pelnero.BillingStatements.Entities.Submission
{
    [DataContract(Name = "address")]
    public class AddressSubmission
    {
        private readonly Address address;

        public AddressSubmission(Address address) => this.address = address;

        [DataMember]
        public string addressLine1 => this.address.Line1;

        [DataMember(EmitDefaultValue = false)]
        public string addressLine2 => this.address.Line2;

        [DataMember]
        public string city => this.address.City;

        [DataMember]
        public string state => this.address.State;

        [DataMember]
        public string zip => this.address.Zip.FormatZip();
    }
}

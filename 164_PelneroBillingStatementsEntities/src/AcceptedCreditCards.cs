/*
 * Data contract flags for which card brands are accepted, serialized under camel-case names such
 * as masterCard and americanExpress.
 */
using System.Runtime.Serialization;

namespace Pelnero.BillingStatements.Entities
{
    [DataContract]
    public class AcceptedCreditCards
    {
        [DataMember(Name = "masterCard")]
        public bool MasterCard { get; set; }

        [DataMember(Name = "visa")]
        public bool VISA { get; set; }

        [DataMember(Name = "discover")]
        public bool Discover { get; set; }

        [DataMember(Name = "americanExpress")]
        public bool AmericanExpress { get; set; }
    }
}

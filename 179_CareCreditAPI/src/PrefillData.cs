using System.Runtime.Serialization;

namespace CareCreditAPI
{
    /// <summary>
    /// The application data sent ahead of the financing page. Fields left null are not sent, so
    /// the page shows them blank.
    /// </summary>
    [DataContract]
    public class PrefillData : JsonMessage
    {
        [DataMember(Name = "landingPage", EmitDefaultValue = false)]
        public string LandingPage { get; set; }

        [DataMember(Name = "merchantNumber", EmitDefaultValue = false)]
        public string MerchantNumber { get; set; }

        [DataMember(Name = "partnerCode", EmitDefaultValue = false)]
        public string PartnerCode { get; set; }

        [DataMember(Name = "invoiceNumber", EmitDefaultValue = false)]
        public string InvoiceNumber { get; set; }

        [DataMember(Name = "recordId", EmitDefaultValue = false)]
        public string RecordId { get; set; }

        [DataMember(Name = "clientFName", EmitDefaultValue = false)]
        public string ClientFName { get; set; }

        [DataMember(Name = "clientLName", EmitDefaultValue = false)]
        public string ClientLName { get; set; }

        [DataMember(Name = "clientMName", EmitDefaultValue = false)]
        public string ClientMName { get; set; }

        [DataMember(Name = "mailingAddress1", EmitDefaultValue = false)]
        public string MailingAddress1 { get; set; }

        [DataMember(Name = "aptNumber", EmitDefaultValue = false)]
        public string AptNumber { get; set; }

        [DataMember(Name = "city", EmitDefaultValue = false)]
        public string City { get; set; }

        [DataMember(Name = "state", EmitDefaultValue = false)]
        public string State { get; set; }

        [DataMember(Name = "zipcode", EmitDefaultValue = false)]
        public string Zipcode { get; set; }

        [DataMember(Name = "dateOfBirth", EmitDefaultValue = false)]
        public string DateOfBirth { get; set; }

        [DataMember(Name = "eMail", EmitDefaultValue = false)]
        public string EMail { get; set; }

        [DataMember(Name = "homePhone", EmitDefaultValue = false)]
        public string HomePhone { get; set; }

        [DataMember(Name = "cellPhone", EmitDefaultValue = false)]
        public string CellPhone { get; set; }

        [DataMember(Name = "purchaseAmount", EmitDefaultValue = false)]
        public double? PurchaseAmount { get; set; }

        [DataMember(Name = "refundAmount", EmitDefaultValue = false)]
        public double? RefundAmount { get; set; }
    }

    /// <summary>The prefill's answer: a response code of 200 and the reference ID of the application.</summary>
    [DataContract]
    public class PrefillResponse : JsonMessage
    {
        [DataMember(Name = "responseCode")]
        public int ResponseCode { get; set; }

        [DataMember(Name = "responseDesc")]
        public string ResponseDesc { get; set; }

        [DataMember(Name = "referenceId")]
        public string ReferenceId { get; set; }
    }

    /// <summary>A refused prefill: which parameter and why.</summary>
    [DataContract]
    public class PrefillErrorResponse : JsonMessage
    {
        [DataMember(Name = "type")]
        public string Type { get; set; }

        [DataMember(Name = "responseCode")]
        public int ResponseCode { get; set; }

        [DataMember(Name = "responseDesc")]
        public string ResponseDesc { get; set; }

        [DataMember(Name = "parameter")]
        public string Parameter { get; set; }
    }
}

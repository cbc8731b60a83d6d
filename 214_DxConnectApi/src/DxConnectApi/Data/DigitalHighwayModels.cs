/*
 * Defines the XML shapes exchanged with the command broker: acknowledgement and notification
 * payloads, a credential pair and the product list it comes from, and the eligibility request tree
 * and response list. XmlSerializer writes the request as a Data root holding eligibilities, which
 * carries a source attribute and one eligibility element. Patient and subscriber keep the birth
 * date as a DateTime that is hidden from XML and exposed through a string dob in yyyy-MM-dd form.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using BRIVINO.eServices.DigitalHighway.Utilities;

namespace DxConnectApi.Data
{
    /// <summary>
    /// SendAck fills this and serializes it as the acknowledgement parameters; Status holds "P" for
    /// success and "E" for any other outcome.
    /// </summary>
    public class AckRoot
    {
        public string AckType { get; set; }
        public int TransactionID { get; set; }
        public string Status { get; set; }
        public string StatusMessage { get; set; }
        public string DB { get; set; }
    }

    public class EOBDocuments
    {
        public int TransactionID { get; set; }
        public string DB { get; set; }
        public string X12Doc { get; set; }
        public string DocCenterDoc { get; set; }
        public string DocCenterDocType { get; set; }
    }

    internal class ECentralLoginData
    {
        public string UserId { get; set; }
        public string Password { get; set; }

        /// <summary>
        /// The same element format as DigitalHighwayCommands.XmlSerializeLoginData.
        /// </summary>
        public string XmlSerialize()
        {
            // SecurityElement.Escape turns &, <, >, quotes and apostrophes into entities so a
            // credential cannot break the markup; the result is two root-less sibling elements
            // meant to be appended to a larger parameter string.
            return ("<eCentralUser>" + System.Security.SecurityElement.Escape(this.UserId) + "</eCentralUser>") +
                   "<eCentralPassword>" + System.Security.SecurityElement.Escape(this.Password) + "</eCentralPassword>";
        }
    }

    /// <summary>
    /// GetECentralLoginData deserializes the credential lookup result into this and uses only the
    /// first registration node.
    /// </summary>
    [XmlRoot("ProductList")]
    public class ECentralProductList
    {
        [XmlArray("Products")]
        [XmlArrayItem("ProductRegistrationNode")]
        public List<ECentralProductRegistrationNode> Products { get; set; }
    }

    public class ECentralProductRegistrationNode
    {
        public string Password { get; set; }
        public string Product { get; set; }
        public string UserName { get; set; }
    }

    [XmlRoot(ElementName = "Data")]
    public class SendEligibilityData
    {
        public SendEligibilities eligibilities { get; set; }
    }
    [XmlRoot("eligibilities")]
    public class SendEligibilities
    {
        /// <summary>
        /// Because this is a field with an initializer, it is written as source="webservice" on the
        /// eligibilities element unless a caller changes it.
        /// </summary>
        [XmlAttribute()]
        public string source = "webservice";
        public SendEligibility eligibility { get; set; }
    }
    [XmlRoot("eligibility")]
    public class SendEligibility
    {
        /// <summary>
        /// Public fields are written as child elements in declaration order; null reference fields
        /// are left out, but subscriber is a struct and is always written.
        /// </summary>
        public int id;
        public string ProvidersTIN;
        public string ProviderNPI;
        public EligibilityPatient patient;
        public EligibilitySubscriber subscriber;
        public EligibilityPayor payor;
        
    }
    [XmlRoot("patient")]
    public class EligibilityPatient
    {
        public string first_name;
        public string last_name;
        [XmlIgnoreAttribute()]
        public DateTime bDay;
        public string relationship_code;

        /// <summary>
        /// Returns an empty string for an unset date (MinValue) or one before 1900: 1899-12-31
        /// gives "" and 1985-03-07 gives "1985-03-07". The setter accepts only that exact pattern
        /// and throws FormatException on anything else, including "".
        /// </summary>
        public string dob
        {
            get
            {
                if (bDay == DateTime.MinValue || bDay.Year < 1900)
                    return string.Empty;
                return bDay.ToString("yyyy-MM-dd");
            }
            set { bDay = DateTime.ParseExact(value, "yyyy-MM-dd", null); }
        }

    }
    [XmlRoot("provider")]
    public class EligibilityProvider
    {
        public string first_name;
        public string middle_name;
        public string last_name;
    }
    /// <summary>
    /// This is a value type, so assigning it to SendEligibility.subscriber stores a copy, and its
    /// element is written even when no field was set.
    /// </summary>
    [XmlRoot("subscriber")]
    public struct EligibilitySubscriber
    {
        public string id;
        public string first_name;
        public string last_name;
        [XmlIgnoreAttribute()]
        public DateTime bDay;
        public string group_number;
        public string group_plan;


        public string dob
        {
            get 
            {
                if (bDay == DateTime.MinValue || bDay.Year < 1900)
                    return string.Empty;
                return bDay.ToString("yyyy-MM-dd"); 
            }
            set { bDay = DateTime.ParseExact(value, "yyyy-MM-dd", null); }
        }
    }

    /// <summary>
    /// The response must be wrapped in EligibilityData; GetEligibilities adds that wrapper when the
    /// broker leaves it out.
    /// </summary>
    [XmlRoot("EligibilityData")]
    public class ReceivedEligibilities
    {
        [XmlArray("eligibilities")]
        [XmlArrayItem("eligibility")]
        public List<ReceivedEligibility> eligibilityList { get; set; }
    }
    public class ReceivedEligibility
    {
        public bool status { get; set; }
        public string statusDescription { get; set; }
        public int patientId { get; set; }
        public string guid { get; set; }
        public bool eligible { get; set; }
        public string description { get; set; }
        public DateTime create_date { get; set; }
        public string error { get; set; }
    }

    public class ShowNotificationParameters
    {
        public string Type { get; set; }
        public bool ShowNotifications { get; set; }
        public string Message { get; set; }
        public int Count { get; set; }
        public string TransactionId { get; set; }
    }

}

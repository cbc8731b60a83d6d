/*
 * Describes the health-check request body: a HealthCheck root holding an Application block that
 * names the calling application and a Credentials block with account and acceptor identifiers.
 * Every property is a string or a nested object, so any left null is dropped from JSON output.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;

namespace Brivino.TriPos.Api.Express
{
    /// <summary>
    /// The XML root is HealthCheck, not the class name, and uses the same namespace as the other
    /// Express messages here.
    /// </summary>
    [DataContract(Name = "HealthCheck")]
    [XmlRoot("HealthCheck", Namespace = "https://transaction.elementexpress.com")]
    public class ExpressHealthCheckRequest
    {
        [DataMember(Name = "Application")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        [XmlElement("Application")]
        public Application Application { get; set; }

        [DataMember(Name = "Credentials")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        [XmlElement("Credentials")]
        public Credentials Credentials { get; set; }
    }

    /// <summary>
    /// With no Name given to DataContract, the contract name defaults to the class name
    /// Application.
    /// </summary>
    [DataContract]
    public class Application
    {
        [DataMember(Name = "ApplicationID")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        [XmlElement("ApplicationID")]
        public string ApplicationID { get; set; }

        [DataMember(Name = "ApplicationName")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        [XmlElement("ApplicationName")]
        public string ApplicationName { get; set; }

        [DataMember(Name = "ApplicationVersion")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        [XmlElement("ApplicationVersion")]
        public string ApplicationVersion { get; set; }
    }

    [DataContract]
    public class Credentials
    {
        /// <summary>
        /// Credential values are plain strings with no validation, and an unset field is simply
        /// omitted from JSON.
        /// </summary>
        [DataMember(Name = "AccountID")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        [XmlElement("AccountID")]
        public string AccountID { get; set; }

        /// <summary>
        /// The token is carried as plain text in the object and in any serialized output.
        /// </summary>
        [DataMember(Name = "AccountToken")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        [XmlElement("AccountToken")]
        public string AccountToken { get; set; }

        [DataMember(Name = "AcceptorID")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        [XmlElement("AcceptorID")]
        public string AcceptorID { get; set; }
    }
}

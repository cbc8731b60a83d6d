using System.Collections.Generic;
using System.Runtime.Serialization;
using Pelnero.Common.Entities;

namespace Pelnero.BillingStatements.Entities
{
    /// <summary>
    /// Class that contains Statement Statuses report data to be serialized and sent to etrans server.
    /// </summary>
    [DataContract]
    public class StatusesServiceData
    {
        /// <summary>
        /// The member names here are the wire format, so renaming them breaks the server contract.
        /// </summary>
        [DataMember(Name = "data")]
        public StatementStatus Data { get; set; }

        [DataMember(Name = "serviceDataType")]
        public string ServiceDataType { get; set; }

        [DataMember(Name = "version")]
        public string Version { get; set; }

        /// <summary>
        /// Acknowledge URLs travel with the report data.
        /// </summary>
        [DataMember(Name = "acknowledgeUrls")]
        public List<string> AcknowledgeUrls { get; set; }
    }
}

/*
 * One sender together with its statements. Statements starts empty and carries both a JsonProperty
 * and a DataMember naming it statements, so Json.NET and data contract output use the same name.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Pelnero.BillingStatements.Entities.Submission
{
    [DataContract]
    public class StatementGroup
    {
        public StatementGroup() => this.Statements = new List<Statement>();
       
        [DataMember(Name = "sender")]
        public SenderSubmission Sender { get; set; }

        [DataMember(Name = "statements")]
        [JsonProperty("statements")]
        public List<Statement> Statements { get; set; }
    }
}

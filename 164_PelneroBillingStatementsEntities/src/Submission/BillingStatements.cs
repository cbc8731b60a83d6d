/*
 * Top-level payload of a statement submission: correlation ID, statement color, accepted card
 * brands, mailed statement format and statement groups. The group list starts empty. Several C#
 * names differ from the serialized ones; for example, StatementFormat is written as
 * mailedStatementFormat.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Rallato.Common.QuickBill;

namespace Pelnero.BillingStatements.Entities.Submission
{
    [DataContract]
    public class BillingStatements
    {
        public BillingStatements() => this.StatementGroup = new List<StatementGroup>();

        [DataMember(Name = "correlationId")]
        public string CorrelationId { get; set; }

        [DataMember(Name = "statementColor")]
        public string StatementColor { get; set; }

        [DataMember(Name = "acceptedCreditCards")]
        public AcceptedCreditCards AcceptedCreditCards { get; set; }

        [DataMember(Name = "statementGroups")]
        public List<StatementGroup> StatementGroup { get; set; }

        [DataMember(Name = "mailedStatementFormat")]
        public string StatementFormat { get; set; }
    }
}

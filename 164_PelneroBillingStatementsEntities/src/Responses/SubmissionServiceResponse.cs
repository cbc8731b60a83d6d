/*
 * Result of a statement submission: message details, the response type and the submission ID.
 */
using System.Collections.Generic;
using Brivino.Core.Entities;

namespace Pelnero.BillingStatements.Entities.Responses
{
    public class SubmissionServiceResponse
    {
        public List<MessageDetails> MessageDetails { get; set; }

        public SubmissionResponse SubmissionResponseType { get; set; }

        public int SubmissionId { get; set; }
    }
}

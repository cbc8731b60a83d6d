/*
 * Immutable holder for the guarantor ids passed through the generate flow; the list is stored as
 * given, not copied.
 */
using System.Collections.Generic;

namespace Pelnero.BillingStatements.Generate
{
    public class GenerateBillingStatementsGuarantorListRequest
    {
        public List<int> GuarantorIds { get; }
        public GenerateBillingStatementsGuarantorListRequest(List<int> guarantorIds)
        {
            GuarantorIds = guarantorIds;
        }
    }
}

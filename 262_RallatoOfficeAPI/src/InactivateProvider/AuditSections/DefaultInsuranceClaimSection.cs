/*
 * Audit section with no header or footer set in this class, to which AddClaimDetails appends a
 * pair of lines per claim subtype: the subtype's numeric value in angle brackets, then "<1>".
 */
using System;
using AuditProvider.Base;
using Rallato.Common;

namespace Rallato.Office.API.InactivateProvider.AuditSections
{
    public class DefaultInsuranceClaimSection : AuditComplexElementBase
    {
        public virtual void AddClaimDetails(EAuditDataSubType type)
        {
            if (type == EAuditDataSubType.ClaimRendering ||
                type == EAuditDataSubType.ClaimBilling ||
                type == EAuditDataSubType.ClaimPayTo)
            {
                this.AddElement(new SimpleAuditElement("<{0}>\n", (Int32)type));
                this.AddElement(new SimpleAuditElement("<{0}>\n", 1));
            }
            else
            {
                // Any subtype other than ClaimRendering, ClaimBilling or ClaimPayTo throws
                // ArgumentException and adds nothing.
                throw new ArgumentException("Incorrect subtype used when adding Default Insurance Claim Provider replacement Audit Report section.");
            }
        }
    }
}

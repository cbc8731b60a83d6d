/*
 * Adapts a Claim to IClaimDetail, exposing its id and a list of ClaimProcedure objects holding
 * each procedure's ADA code.
 */
using Rallato.Common.Claims;
using Rallato.POAssist;
using System.Collections.Generic;

namespace Rallato.AttachmentAPI.Business.RequiredClaimAttachments
{
    public class ClaimDetail : IClaimDetail
    {
        public int ClaimId
        {
            get
            {
                return claim.ClaimID;
            }
        }

        public List<IClaimProcedureDetail> Procedures
        {
            get
            {
                // Built once on first access and cached, so later changes to the claim's
                // procedures are not reflected. The foreach casts each element to
                // ProcedureContainer.
                if (procedures == null)
                {
                    procedures = new List<IClaimProcedureDetail>();
                    foreach (Rallato.POAssist.Progress.Items.ProcedureContainer procedure in claim.Procedures)
                    {
                        procedures.Add(new ClaimProcedure()
                        {
                            AdaCode = procedure.AdaCode
                        });
                    }
                }
                return procedures;
            }
        }

        private readonly Claim claim;

        private List<IClaimProcedureDetail> procedures;

        public ClaimDetail(Claim claim)
        {
            this.claim = claim;
        }
    }
}

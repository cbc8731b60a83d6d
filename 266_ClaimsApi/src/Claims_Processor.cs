/*
 * Entry points that hand claim submission and claim JSON building to a controller made by
 * PostClaimsController.Factory.
 */
using ClaimsApi.Business;
using ClaimsApi.Dto;
using ClaimsApi.Interface;
using Rallato.Common.Claims;
using System.Collections.Generic;

namespace ClaimsApi
{
    public class Claims_Processor
    {
        public bool SubmitClaims(int claimTypeSelection)
        {
            return PostClaimsController.Factory.Make().Execute(claimTypeSelection);
        }

        /// <summary>
        /// Each entry has the form 'claimId:attachType'; for example, '123:2' gives claim 123 with
        /// attach type 2 and an empty report name. Zero or unparsable claim ids are skipped, an
        /// unparsable type becomes 0, and an entry without a colon throws.
        /// </summary>
        public ClaimApiDto GetClaimApiData(List<string> claimAndAttachmentIds)
        {
            string[] ids;
            int claimId;
            int attachType;
            var claimIds = new List<IClaimAndAttachmentId>();
            foreach (var id in claimAndAttachmentIds)
            {
                ids = id.Split(':');
                int.TryParse(ids[0], out claimId);
                int.TryParse(ids[1], out attachType);

                if (claimId != 0)
                {
                    var claims = new ClaimAndAttachmentId(claimId, (EClaimAttachType)attachType, string.Empty);
                    claimIds.Add(claims);
                }
            }

            var api = PostClaimsController.Factory.Make();
            return api.GetClaimJson(claimIds);
        }
    }
}

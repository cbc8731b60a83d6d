/*
 * Looks up a claim's payer-required attachments with one SQL query on the given connection, groups
 * the required descriptions by procedure code, and formats them as one message line per matching
 * procedure of a claim.
 */
using System.Collections.Generic;
using Rallato.Persist.Common;
using System.Linq;
using Rallato.Common.Claims;
using System;
using System.Text;
using Brivino.Logging;
using Rallato.AttachmentAPI.Controllers;


namespace Rallato.AttachmentAPI.Business
{
    public class GetClaimRequiredAttachmentUseCase
    {
        private static readonly ILog log = Logging.MakeLogger(typeof(GetClaimRequiredAttachmentUseCase));
        /// <summary>
        /// Supplied by the caller and used for every query this use case runs.
        /// </summary>
        private readonly IConnection connection;

        public GetClaimRequiredAttachmentUseCase(IConnection connection)
        {
            this.connection = connection;
        }

        public IDictionary<string, List<string>> GetRequirementsForClaimId(int claimId)
        {
            Dictionary<string, List<string>> ret = new Dictionary<string, List<string>>();
            // Joins the claim to its carrier, and the carrier's payer id to the
            // required-attachment rows, with the claim id as the single parameter.
            List<object> values = connection.ExecuteSQLQuerySelect("select TRIM(adacode), TRIM(description) from admin.claim " + 
                                                                    "RIGHT JOIN admin.inscarrier ON inscarrier.insid = claim.insid " + 
                                                                    "RIGHT JOIN admin.reqclaimattach ON reqclaimattach.payorid = inscarrier.payerid " + 
                                                                    "where claim.claimid = ?",
                                                                    new SPParamTuple("@ClaimId", claimId));
            if (values != null)
            {
                // Rows are grouped by code in row order and duplicates are kept. For example,
                // ("D0220","X-ray") and ("D0220","Narrative") give {"D0220":
                // ["X-ray","Narrative"]}. A null result gives an empty dictionary.
                foreach (List<Object> row in values)
                {
                    if (!ret.ContainsKey(Convert.ToString(row[0])))
                    {
                        ret[Convert.ToString(row[0])] = new List<string>();
                    }
                    ret[Convert.ToString(row[0])].Add(
                        Convert.ToString(row[1]));
                }
            }
            return ret;
        }

        public string GetClaimRequirementsString(IClaimDetail claimDetail)
        {
            StringBuilder stringBuilder = new StringBuilder();
            var values = GetRequirementsForClaimId(claimDetail.ClaimId);

            foreach(var procedure in claimDetail.Procedures)
            {
                // Tries the full procedure code, then the code without its first character. For
                // example, "D0220" matches a key "D0220" or "0220".
                if(values.TryGetValue(procedure.AdaCode, out var requirements) 
                || values.TryGetValue(procedure.AdaCode.Substring(1), out requirements)) 
                {
                    // Distinct and join.
                    var requirementsString = string.Join(", ", requirements.Distinct().ToArray());
                    // The newline goes only between entries, so the result has no leading break;
                    // with no matches it is an empty string. For example, requirements
                    // ["X-ray","X-ray","Narrative"] give "X-ray, Narrative".
                    if(stringBuilder.Length > 0)
                    {
                        stringBuilder.Append(Environment.NewLine);
                    }
                    stringBuilder.Append(
                        $"{procedure.AdaCode} requires the following attachments: {requirementsString}");
                }
            }

            log?.Info($"[D]GetClaimRequiredAttachmentUseCase return: {stringBuilder}");
            
            return stringBuilder.ToString();
        }
    }
}

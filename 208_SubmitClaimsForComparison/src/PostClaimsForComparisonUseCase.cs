/*
 * Submits a single claim, looked up by id, to the claims data service through the injected DAO.
 * PostClaimForComparison opens a connection from the connection DAO, wraps the id as a claim-only
 * entry, and fills a claim DTO from it. It then passes the DTO to SubmitClaimsForComparison, which
 * wraps the first claim as a ValidatedClaim and sends it via SendClaims. The connection is closed
 * in the finally block whether the work succeeds or throws, and any exception is logged and
 * reported as false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ClaimsApi;
using ClaimsApi.Business_Interfaces;
using ClaimsApi.Dto;
using ClaimsApi.Interface;
using ClaimsApi.Interfaces;
using Rallato.Common.Claims;
using Rallato.Persist.Common;
using Brivino.Logging;

namespace SubmitClaimsForComparison
{
    public class PostClaimsForComparisonUseCase
    {
        private readonly IFillClaimDtoUseCase fillClaimDtoUseCase;
        private readonly IClaimsDataServicesDao claimsDataServicesDao;
        private IConnectionDao connectionDao;
        private readonly ILog log = Logging.MakeLogger(typeof(PostClaimsForComparisonUseCase));

        public PostClaimsForComparisonUseCase(IClaimsDataServicesDao dataServices,
            IFillClaimDtoUseCase fillClaim, IConnectionDao connectionDao)
        {
            claimsDataServicesDao = dataServices;
            fillClaimDtoUseCase = fillClaim;
            this.connectionDao = connectionDao;
        }

        public bool PostClaimForComparison(int claimId)
        {
            IConnection connection = null;
            try
            {
                connection = connectionDao.Get();
                connection.Open();
                // One claim-only entry with an empty report name is built for the given id, so no
                // attachments are requested.
                var claimIds = new List<IClaimAndAttachmentId>
                {
                    new ClaimAndAttachmentId(claimId, EClaimAttachType.ClaimOnly, reportName: "")
                }; 
                if (claimIds.Count == 0)
                {
                    log.Info($"No claims were found that match your selection. ClaimId:{claimId} ");
                    return false;
                }

                var claimsDto = fillClaimDtoUseCase.Execute(claimIds);
                var submitClaimsResponse = SubmitClaimsForComparison(claimsDto);
                if (submitClaimsResponse.Response == SubmitClaimsResponses.success)
                {
                    log.Info("Claim successfully submitted to Dupe Stack");
                }
                else
                {
                    log.Error("Error occurred while submitting claim to Dupe Stack");
                }
                return submitClaimsResponse.Response == SubmitClaimsResponses.success;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                log.Error($"Exception thrown while posting claim for comparison: {e.Message}");
            }
            finally
            {
                // connection is still null if connectionDao.Get throws, so this check prevents a
                // null dereference while closing.
                if (connection != null)
                {
                    connection.Close();
                }
            }

            return false;
        }

        /// <summary>
        /// Only Claims[0] is sent; an empty Claims list throws here, and PostClaimForComparison
        /// catches that and returns false.
        /// </summary>
        private SubmitClaimsResponseDto SubmitClaimsForComparison(ClaimApiDto claimsDto)
        {
            List<ValidatedClaim> validatedClaims = new List<ValidatedClaim>();
            validatedClaims.Add(new ValidatedClaim()
            {
                Claim = claimsDto.Claims[0]
            });

            var claimsResponse = SendClaims(validatedClaims);
            if (claimsResponse.Response != SubmitClaimsResponses.success)
            {
                log.Error("There was an error sending the claim through ClaimsApi to the dupe stack");
            }

            claimsResponse.Response = SubmitClaimsResponses.success;
            return claimsResponse;
        }

        private SubmitClaimsResponseDto SendClaims(List<ValidatedClaim> claims)
        {
            // Unwraps each ValidatedClaim back to its Claim before the list goes to the data
            // service DAO.
            return claimsDataServicesDao.SubmitClaims(claims.Select(x => x.Claim).ToList());
        }
    }
}

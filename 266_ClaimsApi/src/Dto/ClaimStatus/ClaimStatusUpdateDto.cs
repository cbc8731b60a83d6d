/*
 * Wraps a list of ClaimStatusDto entries under the JSON key "data", so a batch of claim statuses
 * travels as one object.
 */
using ClaimsApi.Dto_Interfaces;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ClaimsApi.Dto.ClaimStatus
{
    public class ClaimStatusUpdateDto : IClaimStatusUpdateDto
    {
        /// <summary>
        /// List of Claims
        /// </summary>
        [JsonProperty("data")]
        public List<ClaimStatusDto> Data
        {
            get; set;
        }

        /// <summary>
        /// Data starts as an empty list, so callers can add entries right away without first
        /// checking for null.
        /// </summary>
        public ClaimStatusUpdateDto() 
        {
            this.Data = new List<ClaimStatusDto>();
        }
    }
}

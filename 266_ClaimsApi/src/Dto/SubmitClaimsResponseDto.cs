/*
 * Result of a claim or attachment submission; Errors starts empty, so Format4001Errors can append
 * display lines without creating the list.
 */
using System;
using System.Collections.Generic;

namespace ClaimsApi.Dto
{
    public class SubmitClaimsResponseDto
    {
        public SubmitClaimsResponses Response { get; set; }
        public string Message { get; set; }
        public string Action { get; set; }
        public List<string> Errors { get; set; }

        public SubmitClaimsResponseDto()
        {
            this.Errors = new List<string>();
        }
    }
}

/*
 * Status, title and description from an HTTP error body; Json.NET converts a numeric status into
 * the HttpStatusCode enum.
 */
using ClaimsApi.Dto_Interfaces;
using Newtonsoft.Json;
using System.Net;

namespace ClaimsApi.Dto
{
    public class HttpResponseDto : IHttpResponseDto
    {
        [JsonProperty("status")]
        public HttpStatusCode Status { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }
    }
}

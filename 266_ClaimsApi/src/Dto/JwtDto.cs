/*
 * Maps the access_token and token_type fields of a token response to AccessToken and TokenType.
 */
using Newtonsoft.Json;

namespace ClaimsApi.Dto
{
    public class JwtDto : IJwtDto
    {
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }

        [JsonProperty("token_type")]
        public string TokenType { get; set; }
    }
}

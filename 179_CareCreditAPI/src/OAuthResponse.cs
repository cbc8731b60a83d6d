using System.Runtime.Serialization;

namespace CareCreditAPI
{
    /// <summary>The OAuth token; a negative ExpiresIn makes ResetOAuthToken ask for a new one.</summary>
    [DataContract]
    public class OAuthResponse : JsonMessage
    {
        [DataMember(Name = "access_token")]
        public string AccessToken { get; set; }

        [DataMember(Name = "token_type")]
        public string TokenType { get; set; }

        [DataMember(Name = "expires_in")]
        public int ExpiresIn { get; set; }

        [DataMember(Name = "scope")]
        public string Scope { get; set; }
    }

    /// <summary>The body of a refused token request.</summary>
    [DataContract]
    public class OAuthErrorResponse : JsonMessage
    {
        [DataMember(Name = "error")]
        public string ErrorCode { get; set; }

        [DataMember(Name = "error_description")]
        public string ErrorDesc { get; set; }
    }
}

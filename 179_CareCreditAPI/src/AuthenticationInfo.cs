using System.Runtime.Serialization;

namespace CareCreditAPI
{
    /// <summary>
    /// The practice's client credentials, sent for the OAuth token and for the login that gives the
    /// page's web token. InTestMode picks the service's test address and is not sent.
    /// </summary>
    [DataContract]
    public class AuthenticationInfo : JsonMessage
    {
        public bool InTestMode { get; set; }

        [DataMember(Name = "grant_type")]
        public string GrantType { get; set; }

        [DataMember(Name = "scope")]
        public string Scope { get; set; }

        [DataMember(Name = "client_id")]
        public string ClientId { get; set; }

        [DataMember(Name = "client_secret", EmitDefaultValue = false)]
        public string ClientSecret { get; set; }

        /// <summary>The logged request leaves out the secret.</summary>
        public override string ToString()
        {
            return ToJson(new AuthenticationInfo { GrantType = GrantType, Scope = Scope, ClientId = ClientId });
        }
    }

    /// <summary>The login's answer: where the financing page is and the web token that opens it.</summary>
    [DataContract]
    public class AuthenticationResponse : JsonMessage
    {
        [DataMember(Name = "webToken")]
        public string WebToken { get; set; }

        [DataMember(Name = "domain")]
        public string Domain { get; set; }

        [DataMember(Name = "path")]
        public string Path { get; set; }
    }
}

namespace Brivino.Pos.Entities
{
    /// <summary>
    /// The service delete token request entity.
    /// </summary>
    public class DeleteTokenRequest
    {
        /// <summary>
        /// Gets or sets the API token.
        /// </summary>
        public string ApiToken
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the STORE id.
        /// </summary>
        public string StoreId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the token.
        /// </summary>
        public string Token
        {
            get;
            set;
        }
        /// <summary>
        /// Host carries the endpoint with the request rather than reading it from settings.
        /// </summary>
        public string Host { get; set; }
    }
}

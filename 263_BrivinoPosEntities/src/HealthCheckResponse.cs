namespace Brivino.Pos.Entities
{
    /// <summary>
    /// The health check response
    /// </summary>
    public class HealthCheckResponse
    {
        /// <summary>
        /// Gets or sets a value indicating whether the POS device contacted is successful
        /// </summary>
        public bool IsSuccessful
        {
            // Defaults to false when never set.
            get;
            set;
        }
    }
}

namespace Brivino.TriPos.Api.Settings
{
    /// <summary>
    /// What a request to the local triPOS service needs from its configuration.
    /// </summary>
    public class TriPosSettings
    {
        public string DeveloperKey { get; set; }
        public string DeveloperSecret { get; set; }
        public string Port { get; set; }
    }
}

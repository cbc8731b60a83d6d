namespace Brivino.TriPos.Api.RequestHeaderFiles
{
    /// <summary>
    /// The application and merchant account that a request is sent for (tp- headers and the
    /// Express Application/Credentials elements).
    /// </summary>
    public class HeaderData
    {
        public string ApplicationId { get; set; }
        public string ApplicationName { get; set; }
        public string ApplicationVersion { get; set; }
        public bool TriPosDebugLogs { get; set; }
        public string AcceptorId { get; set; }
        public string AccountId { get; set; }
        public string AccountToken { get; set; }
    }
}

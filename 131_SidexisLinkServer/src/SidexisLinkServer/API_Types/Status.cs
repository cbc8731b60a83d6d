/*
 * Holds a status code and message, plus a response that wraps one such status.
 */
namespace SidexisLinkServer.API_Types
{
    public class Status
    {
        public int Code { get; set; }
        public string Message { get; set; }
    }
    public class StatusResponse
    {
        public Status Status { get; set; }
    }
}

/*
 * A broker request's overall success flag plus an array of IBrokerRequestResultData entries.
 */
namespace Rallato.Common.Broker
{
    public interface IBrokerRequestResult
    {
        bool Success { get; }
        IBrokerRequestResultData[] Results { get; }
    }
}

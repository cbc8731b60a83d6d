/*
 * One result entry: a success flag, an EBrokerRequestResult code, extra info text and a payload
 * object.
 */
namespace Rallato.Common.Broker
{
    public interface IBrokerRequestResultData
    {
        bool Success { get; }
        EBrokerRequestResult Result { get; }
        string AdditionalInfo { get; }
        object Data { get; }
    }
}

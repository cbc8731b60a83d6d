/*
 * Outcome codes of a broker request, with 0 as Undefined.
 */
namespace Rallato.Common.Broker
{
	public enum EBrokerRequestResult : int
	{
		Undefined = 0,
		Success = 1,
		PartialSuccess = 2,
		Failure = 3,
		RequestDenied = 4,
		RequestHandlerNotFound = 5
	}
}

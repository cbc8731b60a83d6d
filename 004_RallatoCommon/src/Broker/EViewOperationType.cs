/*
 * Int-valued view operation kinds, from 0 (Unknown) through 6 (ApplyOperation).
 */
namespace Rallato.Common.Broker
{
	public enum EViewOperationType : int
	{
		Unknown = 0,
		EntityOperation = 1,
		FormOperation = 2,
		ControlOperation = 3,
		ErrorOnOperation = 4,
		CancelOnOperation = 5,
		ApplyOperation = 6,
	}
}

/*
 * CDA lab codes stored as a byte with the odd values 1, 3 and 5.
 */
namespace Rallato.Common.Progress
{
	public enum ECDALabCode : byte
	{
		Code99111 = 0x01,
		Code99333 = 0x03,
		Code99555 = 0x05
	}
}

/*
 * Operation kinds numbered 0 to 9, including pre-add, pre-delete and pre-update stages.
 */
namespace Rallato.Common.Broker
{
	public enum EOperationType
	{
		Unknown = 0,
		SelectionChanged = 1,
		Added = 2,
		Deleted = 3,
		Changed = 4,
		Refresh = 5,
		CacheLoadComplete = 6,
		PreAdd = 7,
		PreDelete = 8,
		PreUpdate = 9
	}
}

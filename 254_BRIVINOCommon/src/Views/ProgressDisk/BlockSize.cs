/*
 * Six size steps for progress disk blocks, from XSmall (0) to XXLarge (5).
 */
namespace BRIVINO.Common.Views.ProgressDisk
{
	public enum BlockSize
	{
		XSmall,
		Small,
		Medium,
		Large,
		XLarge,
		XXLarge
	}
}

/*
 * Int codes 0 to 3 for claim attachment kinds, including radiographs.
 */
namespace Rallato.Common.Claims
{
	public enum EAttachmentCountType : int
	{
		OtherAttach = 0,
		RadioGraphs = 1,
		ModelAttach = 2,
		OralImage = 3
	}
}

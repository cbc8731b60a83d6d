// Stand-in for Microsoft.Ink's save formats. The stand-in writes its own stroke text for every format
// (see Ink.Save); GIF pictures are not made.
namespace Microsoft.Ink
{
	public enum PersistenceFormat
	{
		InkSerializedFormat = 0,
		Base64InkSerializedFormat = 1,
		Gif = 2,
		Base64Gif = 3
	}
}

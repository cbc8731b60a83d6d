/*
 * Holds one thumbnail result: the item's guid and the file path that the preview worker loads and
 * then deletes.
 */
namespace Automator.MivimexConnector.MivimexWrapper
{
	public class MivimexImageResult
	{
		public string Guid { get; set; }
		public string Path { get; set; }
	}
}

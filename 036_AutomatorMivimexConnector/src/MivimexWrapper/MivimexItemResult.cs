/*
 * Holds one listed item, its guid and type, which the metadata worker sends back in chunks of ten
 * to request metadata.
 */
namespace Automator.MivimexConnector.MivimexWrapper
{
	public class MivimexItemResult
	{
		public string Guid { get; set; }
		public string Type { get; set; }
	}
}

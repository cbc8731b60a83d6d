/*
 * Holds per-item metadata as strings that Connector parses: dates with ParseExact, viewset width
 * and height with int.Parse, and boxes giving each sub-image's rectangle and item guid.
 */
namespace Automator.MivimexConnector.MivimexWrapper
{
	public class MivimexMetadataResult
	{
		public string Guid { get; set; }
		public string Type { get; set; }
		public string Category { get; set; }
		public string AcquisitionDate { get; set; }
		public string ModificationDate { get; set; }
		public string Anatomy { get; set; }
		public string ViewsetWidth { get; set; }
		public string ViewsetHeight { get; set; }
		public ViewsetBox[] ViewsetBoxes { get; set; }
	}

	public class ViewsetBox
	{
		public int X;
		public int Y;
		public int Width;
		public int Height;
		/// <summary>
		/// The metadata worker may rewrite this to the letter case used by the matching item's
		/// Guid.
		/// </summary>
		public string ItemGuid;
	}
}

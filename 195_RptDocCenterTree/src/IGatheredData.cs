using Infragistics.Win.UltraWinTree;

namespace RptDocCenterTree
{
	/// <summary>
	/// What the gathering step hands to the formatter: the tree's nodes and the print settings.
	/// </summary>
	internal interface IGatheredData
	{
		TreeNodesCollection TreeNodes { get; }
		int FromPage { get; }
		int ToPage { get; }
		int Copies { get; }
		bool Collate { get; }
		string PrinterSelected { get; }
	}
}

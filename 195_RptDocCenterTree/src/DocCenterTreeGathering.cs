using Infragistics.Win.UltraWinTree;

namespace RptDocCenterTree
{
	/// <summary>
	/// The gathered data of the tree report: the nodes and the print settings it was given.
	/// </summary>
	internal class DocCenterTreeGathering : IGatheredData
	{
		private readonly TreeNodesCollection m_treeNodes;
		private readonly string m_printerSelected;
		private readonly bool m_collate;
		private readonly int m_copies;
		private readonly int m_fromPage;
		private readonly int m_toPage;

		public DocCenterTreeGathering(TreeNodesCollection treeNodes, string printerSelected, bool collate, int copies, int fromPage, int toPage)
		{
			m_treeNodes = treeNodes;
			m_printerSelected = printerSelected;
			m_collate = collate;
			m_copies = copies;
			m_fromPage = fromPage;
			m_toPage = toPage;
		}

		public TreeNodesCollection TreeNodes { get { return m_treeNodes; } }
		public int FromPage { get { return m_fromPage; } }
		public int ToPage { get { return m_toPage; } }
		public int Copies { get { return m_copies; } }
		public bool Collate { get { return m_collate; } }
		public string PrinterSelected { get { return m_printerSelected; } }
	}
}

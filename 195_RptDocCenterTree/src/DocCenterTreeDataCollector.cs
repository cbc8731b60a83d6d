/*
 * Holds a tree node collection, cast from object, together with a print dialog, and exposes the
 * nodes through TreeNodes as an IGatheredData.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;

namespace RptDocCenterTree
{
	internal class DocCenterTreeDataCollector : IGatheredData
	{
		private TreeNodesCollection m_treeNodes;
		private PrintDialog m_printDialog;

		/// <summary>
		/// The cast throws InvalidCastException unless treeNodes is a TreeNodesCollection. A null
		/// passes through, and TreeNodes then returns null.
		/// </summary>
		public DocCenterTreeDataCollector(object treeNodes, PrintDialog printDialog)
		{
			m_treeNodes = (TreeNodesCollection)treeNodes;
			m_printDialog = printDialog;
		}

		public TreeNodesCollection TreeNodes
		{
			get { return m_treeNodes; }
		}

		#region IGatheredData Members

		public int FromPage
		{
			get
			{
				throw new Exception("The method or operation is not implemented.");
			}
		}

		public int ToPage
		{
			get
			{
				throw new Exception("The method or operation is not implemented.");
			}
		}

		public int Copies
		{
			get
			{
				throw new Exception("The method or operation is not implemented.");
			}
		}

		public bool Collate
		{
			get
			{
				throw new Exception("The method or operation is not implemented.");
			}
		}

		public string PrinterSelected
		{
			get
			{
				throw new Exception("The method or operation is not implemented.");
			}
		}

		#endregion
	}
}

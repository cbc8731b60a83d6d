// Stand-in for Infragistics' TreeNodesCollection: adding made nodes, clearing, and looking a key up.
namespace Infragistics.Win.UltraWinTree
{
	public partial class TreeNodesCollection
	{
		public void Add(UltraTreeNode node)
		{
			nodes.Add(node);
		}

		/// <summary>Empties the collection; as in Infragistics, the nodes taken out leave the tree's selection.</summary>
		public void Clear()
		{
			foreach (System.Windows.Forms.TreeNode node in nodes)
				Unselect(node);
			nodes.Clear();
		}

		private static void Unselect(System.Windows.Forms.TreeNode node)
		{
			(node as UltraTreeNode)?.Control?.SelectedNodes.List.Remove((UltraTreeNode)node);
			foreach (System.Windows.Forms.TreeNode child in node.Nodes)
				Unselect(child);
		}

		/// <summary>Whether a node with that key is in the collection.</summary>
		public bool Exists(string key)
		{
			return nodes.ContainsKey(key);
		}
	}
}

namespace Infragistics.Win.UltraWinTree
{
	public partial class TreeNodesCollection
	{
		/// <summary>The node with that key.</summary>
		public UltraTreeNode this[string key]
		{
			get { return (UltraTreeNode)nodes[key]; }
		}
	}
}

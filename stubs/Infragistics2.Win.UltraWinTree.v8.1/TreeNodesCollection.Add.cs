// Stand-in for Infragistics' TreeNodesCollection: adding made nodes, clearing, and looking a key up.
namespace Infragistics.Win.UltraWinTree
{
	public partial class TreeNodesCollection
	{
		public void Add(UltraTreeNode node)
		{
			nodes.Add(node);
		}

		public void Clear()
		{
			nodes.Clear();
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

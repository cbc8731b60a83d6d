// Stand-in for Infragistics' TreeNodesCollection: the child nodes of a tree or node, as UltraTreeNodes.
using System.Collections;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree
{
	public partial class TreeNodesCollection : IEnumerable
	{
		private readonly TreeNodeCollection nodes;

		internal TreeNodesCollection(TreeNodeCollection nodes)
		{
			this.nodes = nodes;
		}

		public int Count
		{
			get { return nodes.Count; }
		}

		public UltraTreeNode this[int index]
		{
			get { return (UltraTreeNode)nodes[index]; }
		}

		public UltraTreeNode Add(string key, string text)
		{
			var node = new UltraTreeNode(key, text);
			nodes.Add(node);
			return node;
		}

		public IEnumerator GetEnumerator()
		{
			return nodes.GetEnumerator();
		}
	}
}

// Stand-in for Infragistics' UltraTreeNode: a TreeNode of the framework's TreeView.
namespace Infragistics.Win.UltraWinTree
{
	public partial class UltraTreeNode : System.Windows.Forms.TreeNode
	{
		public UltraTreeNode(string key, string text) : base(text)
		{
			Name = key;
		}

		public string Key
		{
			get { return Name; }
		}

		public new TreeNodesCollection Nodes
		{
			get { return new TreeNodesCollection(base.Nodes); }
		}
	}
}

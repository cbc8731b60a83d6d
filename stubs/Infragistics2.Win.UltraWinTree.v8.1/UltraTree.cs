// Stand-in for Infragistics' UltraTree: the framework's TreeView, its nodes seen as UltraTreeNodes.
namespace Infragistics.Win.UltraWinTree
{
	public partial class UltraTree : System.Windows.Forms.TreeView
	{
		public new TreeNodesCollection Nodes
		{
			get { return new TreeNodesCollection(base.Nodes); }
		}
	}
}

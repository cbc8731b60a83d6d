// Stand-in for Infragistics' UltraTreeNode: the images left of its text, expanding, and removing it.
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinTree
{
	public partial class UltraTreeNode
	{
		/// <summary>The images drawn left of the node's text (shown here as the tree's node image).</summary>
		public List<object> LeftImages { get; } = new List<object>();

		public bool Expanded
		{
			get { return IsExpanded; }
			set
			{
				if (value)
					Expand();
				else
					Collapse();
			}
		}

		/// <summary>Takes the node out of its tree.</summary>
		public void Dispose()
		{
			Selected = false;
			Remove();
		}
	}
}

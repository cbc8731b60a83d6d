// Stand-in for Infragistics' UltraTree: multi-selection (click, Ctrl+click), per-level overrides, sorting through
// Override.SortComparer, the node under the mouse (HotTrackingNode) and the start of a selection drag.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree
{
	public delegate void AfterNodeSelectEventHandler(object sender, SelectEventArgs e);

	public enum SortType { Default, None, Ascending, Descending }

	public enum SelectType { Default, None, Single, SingleAutoDrag, Extended, ExtendedAutoDrag }

	public class SelectEventArgs : EventArgs
	{
		public SelectEventArgs(SelectedNodesCollection newSelections)
		{
			NewSelections = newSelections;
		}

		public SelectedNodesCollection NewSelections { get; }
	}

	/// <summary>The look and behaviour of a node, a level or the whole tree.</summary>
	public class Override
	{
		public IComparer SortComparer { get; set; }
		public SortType Sort { get; set; }
		public SelectType SelectionType { get; set; }
		public DefaultableBoolean HotTracking { get; set; }
		public Appearance NodeAppearance { get; } = new Appearance();
		public Appearance ExpandedNodeAppearance { get; } = new Appearance();
	}

	public class NodeLevelOverridesCollection
	{
		private readonly Dictionary<int, Override> levels = new Dictionary<int, Override>();

		public Override this[int level]
		{
			get
			{
				Override o;
				if (!levels.TryGetValue(level, out o))
					levels[level] = o = new Override();
				return o;
			}
		}
	}

	public class SelectedNodesCollection : IEnumerable
	{
		private readonly List<UltraTreeNode> nodes = new List<UltraTreeNode>();
		private readonly UltraTree tree;

		internal SelectedNodesCollection(UltraTree tree)
		{
			this.tree = tree;
		}

		internal List<UltraTreeNode> List { get { return nodes; } }

		public int Count { get { return nodes.Count; } }

		public UltraTreeNode this[int index] { get { return nodes[index]; } }

		/// <summary>A copy of the selected nodes, safe to enumerate while the selection changes.</summary>
		public object[] All { get { return nodes.ToArray(); } }

		public void Clear()
		{
			foreach (UltraTreeNode node in nodes.ToArray())
				node.Selected = false;
		}

		public IEnumerator GetEnumerator()
		{
			return nodes.ToArray().GetEnumerator();
		}
	}

	public partial class UltraTree
	{
		private SelectedNodesCollection selectedNodes;
		private bool selecting;
		private Point mouseDownAt;

		public UltraTree()
		{
			selectedNodes = new SelectedNodesCollection(this);
			TreeViewNodeSorter = new NodeSorter(this);
		}

		public new event AfterNodeSelectEventHandler AfterSelect;

		/// <summary>Raised when the mouse is dragged with the button held over a selected node.</summary>
		public event EventHandler SelectionDragStart;

		public SelectedNodesCollection SelectedNodes { get { return selectedNodes; } }

		public Override Override { get; } = new Override();

		public NodeLevelOverridesCollection NodeLevelOverrides { get; } = new NodeLevelOverridesCollection();

		public Size LeftImagesSize { get; set; }

		public Size RightImagesSize { get; set; }

		/// <summary>The node under the mouse pointer, or null.</summary>
		public UltraTreeNode HotTrackingNode
		{
			get { return GetNodeFromPoint(PointToClient(Control.MousePosition)); }
		}

		public UltraTreeNode ActiveNode
		{
			get { return SelectedNode as UltraTreeNode; }
			set { SelectedNode = value; }
		}

		public UltraTreeNode GetNodeFromPoint(Point point)
		{
			return GetNodeAt(point) as UltraTreeNode;
		}

		/// <summary>Sorts the tree again (the level is not told apart here: all levels share the comparer).</summary>
		public void RefreshSort(int level)
		{
			RefreshSort();
		}

		public void RefreshSort()
		{
			if (Override.Sort == SortType.Ascending || Override.Sort == SortType.Descending)
				Sort();
		}

		internal void SetSelected(UltraTreeNode node, bool selected)
		{
			List<UltraTreeNode> list = selectedNodes.List;
			if (selected == list.Contains(node))
				return;
			if (selected)
				list.Add(node);
			else
				list.Remove(node);
			node.BackColor = selected ? SystemColors.Highlight : Color.Empty;
			node.ForeColor = selected ? SystemColors.HighlightText : node.Override.NodeAppearance.ForeColor;
			if (!selecting)
				OnAfterSelect();
		}

		private void OnAfterSelect()
		{
			if (AfterSelect != null)
				AfterSelect(this, new SelectEventArgs(selectedNodes));
		}

		private SelectType SelectionTypeOf(UltraTreeNode node)
		{
			SelectType type = NodeLevelOverrides[node.Level].SelectionType;
			return type == SelectType.Default ? Override.SelectionType : type;
		}

		protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
		{
			base.OnNodeMouseClick(e);
			UltraTreeNode node = e.Node as UltraTreeNode;
			if (node == null || e.Button != MouseButtons.Left)
				return;
			SelectType type = SelectionTypeOf(node);
			bool extend = (ModifierKeys & Keys.Control) != 0 && (type == SelectType.Extended || type == SelectType.ExtendedAutoDrag);
			selecting = true;
			try
			{
				if (extend)
				{
					// Ctrl+click adds or removes nodes of the same level only.
					foreach (UltraTreeNode other in selectedNodes.All)
						if (other.Level != node.Level)
							other.Selected = false;
					node.Selected = !node.Selected;
				}
				else
				{
					selectedNodes.Clear();
					node.Selected = true;
				}
			}
			finally
			{
				selecting = false;
			}
			OnAfterSelect();
		}

		protected override void OnAfterSelect(TreeViewEventArgs e)
		{
			base.OnAfterSelect(e);
			// Keyboard moves select the focused node alone.
			UltraTreeNode node = e.Node as UltraTreeNode;
			if (e.Action == TreeViewAction.ByKeyboard && node != null)
			{
				selecting = true;
				try
				{
					selectedNodes.Clear();
					node.Selected = true;
				}
				finally
				{
					selecting = false;
				}
				OnAfterSelect();
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			mouseDownAt = e.Location;
			base.OnMouseDown(e);
		}

		protected override void OnItemDrag(ItemDragEventArgs e)
		{
			base.OnItemDrag(e);
			if (SelectionDragStart != null && e.Item is UltraTreeNode && ((UltraTreeNode)e.Item).Selected)
				SelectionDragStart(this, EventArgs.Empty);
		}

		private class NodeSorter : IComparer
		{
			private readonly UltraTree tree;

			public NodeSorter(UltraTree tree)
			{
				this.tree = tree;
			}

			public int Compare(object x, object y)
			{
				int result = tree.Override.SortComparer != null
					? tree.Override.SortComparer.Compare(x, y)
					: string.Compare(((TreeNode)x).Text, ((TreeNode)y).Text, StringComparison.CurrentCulture);
				return tree.Override.Sort == SortType.Descending ? -result : result;
			}
		}
	}

	public partial class UltraTreeNode
	{
		private bool selected;

		public UltraTreeNode() : this(null, string.Empty)
		{
		}

		public Override Override { get; } = new Override();

		public UltraTree Control { get { return TreeView as UltraTree; } }

		public bool Selected
		{
			get { return selected; }
			set
			{
				selected = value;
				if (Control != null)
					Control.SetSelected(this, value);
			}
		}

		/// <summary>The topmost ancestor of the node (the node itself at the root).</summary>
		public UltraTreeNode RootNode
		{
			get
			{
				TreeNode node = this;
				while (node.Parent != null)
					node = node.Parent;
				return node as UltraTreeNode;
			}
		}
	}
}

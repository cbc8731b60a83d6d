using System.Collections.Generic;
using System.Windows.Forms;
using Rallato.POAssist;
using Rallato.PORep;

namespace Rallato.Controls.Presenter
{
	/// <summary>Which codes the procedure code tree lists.</summary>
	public enum RallatoProcCodeTreeType
	{
		ADA
	}

	/// <summary>
	/// The procedure codes (admin.proccode) by category, as the topic setup's code editor drops them down.
	/// A double click (or Enter) on a code puts it into the editor that dropped the tree down and closes it.
	/// </summary>
	public class RallatoProcCodeTree : TreeView
	{
		public RallatoProcCodeTree(RallatoProcCodeTreeType type)
		{
			Dictionary<short, TreeNode> categories = new Dictionary<short, TreeNode>();
			foreach (ProcedureCodeRecord code in RallatoSysCache.ProcedureCodes.All)
			{
				if (string.IsNullOrEmpty(code.ADACode))
					continue;
				if (!categories.TryGetValue(code.Category, out TreeNode category))
				{
					category = new TreeNode("Category " + code.Category);
					categories.Add(code.Category, category);
					Nodes.Add(category);
				}
				category.Nodes.Add(new TreeNode(code.ADACode.Trim() + " - " + code.Description) { Tag = code.ADACode.Trim() });
			}
		}

		protected override void OnNodeMouseDoubleClick(TreeNodeMouseClickEventArgs e)
		{
			base.OnNodeMouseDoubleClick(e);
			Pick(e.Node);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.KeyCode == Keys.Enter)
				Pick(SelectedNode);
		}

		private void Pick(TreeNode node)
		{
			string code = node?.Tag as string;
			if (code == null)
				return;
			if (Parent is ToolStripDropDown dropDown && dropDown.Tag is Control editor)
			{
				editor.Text = code;
				dropDown.Close();
			}
		}
	}
}

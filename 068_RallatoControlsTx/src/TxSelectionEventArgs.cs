/*
 * Carries a tree selection to handlers: the node collection, whether a new-case node was picked,
 * and flags set when any node is a RallatoCaseNode or RallatoProcNode.
 */
using System.Collections;

namespace Rallato.Controls.Tx
{
	public class TxSelectionEventArgs
	{
		public bool NewCaseNodeSelected = false;
		public bool ProcedureSelected = false;
		public bool TxCaseSelected = false;
		public ICollection SelectedNodes;

		public TxSelectionEventArgs(ICollection selectedNodes, bool newCaseNodeSelected)
		{
			NewCaseNodeSelected = newCaseNodeSelected;
			// A null selection becomes an empty list and leaves both type flags false.
			if (selectedNodes == null)
			{
				SelectedNodes = new ArrayList();
				return;
			}

			SelectedNodes = selectedNodes;

			foreach (object oNode in SelectedNodes)
			{
				if (oNode is Rallato.Controls.TxPresenter.RallatoCaseNode)
				{
					TxCaseSelected = true;
				}
				if (oNode is Rallato.Controls.TxPresenter.RallatoProcNode)
				{
					ProcedureSelected = true;
				}
			}
		}
	}
}

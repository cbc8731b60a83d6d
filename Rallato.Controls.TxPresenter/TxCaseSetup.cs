using System.Collections;
using System.Windows.Forms;
using Rallato.Common.TxPresenter;
using Rallato.POAssist;
using Rallato.POAssist.Progress.Items;
using Rallato.POAssist.Progress.TxCases;

namespace Rallato.Controls.TxPresenter
{
	/// <summary>Raised after the selection of the case tree changed: the selected node's case, and whether it is another case than before.</summary>
	public delegate void After_SelectionChanged(object sender, TxCase SelectedCase, bool CaseSelectionChanged);

	/// <summary>A node of the case tree.</summary>
	public class RallatoNode : TreeNode
	{
		public RallatoNode(string text) : base(text)
		{
		}

		/// <summary>The case that the node belongs to.</summary>
		public virtual TxCase Case
		{
			get { return Parent is RallatoNode ? ((RallatoNode)Parent).Case : null; }
		}
	}

	/// <summary>A treatment case: "Description [status]", its procedures below it.</summary>
	public class RallatoCaseNode : RallatoNode
	{
		private readonly TxCase _case;

		public RallatoCaseNode(TxCase txCase) : base(CaseText(txCase))
		{
			_case = txCase;
			foreach (IProgressItemContainer item in txCase.FilteredProcedures)
			{
				if (item is ProcedureContainer)
					Nodes.Add(new RallatoProcNode((ProcedureContainer)item));
			}
		}

		public override TxCase Case
		{
			get { return _case; }
		}

		/// <summary>The case's text for new treatment consents, shown as the node's tool tip.</summary>
		public void RefreshConsentInfo()
		{
			Text = CaseText(_case);
			ToolTipText = _case.GenerateCaseInfo();
		}

		private static string CaseText(TxCase txCase)
		{
			string status = txCase.Status.StringValue();
			return status.Length == 0 ? txCase.Description : txCase.Description + " [" + status + "]";
		}
	}

	/// <summary>A procedure of a case: "visit: code tooth surface".</summary>
	public class RallatoProcNode : RallatoNode
	{
		public RallatoProcNode(ProcedureContainer procedure)
			: base(procedure.TxCaseVistNumber + ": " + (procedure.AdaCode + " " + procedure.ToothString + " " + procedure.Surface).Trim())
		{
			Procedure = procedure;
		}

		public ProcedureContainer Procedure { get; }
	}

	/// <summary>
	/// The case tree of the treatment explorer bar: the patient's treatment cases with their
	/// procedures. Selecting a node raises After_SelectionChangedHandler with its case.
	/// </summary>
	public class TxCaseSetup : UserControl
	{
		private readonly TreeView _tree = new TreeView();
		private TreatmentCases _treatmentCases;
		private TxCase _selectedCase;

		public TxCaseSetup()
		{
			_tree.Dock = DockStyle.Fill;
			_tree.HideSelection = false;
			_tree.ShowNodeToolTips = true;
			_tree.AfterSelect += Tree_AfterSelect;
			Controls.Add(_tree);
		}

		public event After_SelectionChanged After_SelectionChangedHandler;

		/// <summary>The cases that the tree shows; null empties it.</summary>
		public TreatmentCases TreatmentCases
		{
			get { return _treatmentCases; }
			set
			{
				if (_treatmentCases != null)
					_treatmentCases.InfoChangedEvent -= TreatmentCases_InfoChangedEvent;
				_treatmentCases = value;
				if (_treatmentCases != null)
					_treatmentCases.InfoChangedEvent += TreatmentCases_InfoChangedEvent;
				FillTree();
			}
		}

		/// <summary>
		/// The cases were read again: the tree shows them anew; after a new read of the same patient's
		/// procedures the case that was selected is selected again (its new record).
		/// </summary>
		private void TreatmentCases_InfoChangedEvent(object changedObject, POAEventArgs e)
		{
			if (e.Reason != EInfoChangedReason.changePatient && e.Reason != EInfoChangedReason.ProcedureChanged)
				return;
			int selectedId = _selectedCase != null && e.Reason == EInfoChangedReason.ProcedureChanged ? _selectedCase.CaseId : -1;
			FillTree();
			foreach (TreeNode node in _tree.Nodes)
			{
				if (node is RallatoCaseNode && ((RallatoCaseNode)node).Case.CaseId == selectedId)
					_tree.SelectedNode = node;
			}
		}

		private void FillTree()
		{
			_selectedCase = null;
			_tree.BeginUpdate();
			_tree.Nodes.Clear();
			if (_treatmentCases != null)
			{
				foreach (TxCase txCase in _treatmentCases)
					_tree.Nodes.Add(new RallatoCaseNode(txCase));
				_tree.ExpandAll();
			}
			_tree.EndUpdate();
		}

		/// <summary>The selected nodes (the tree selects one at a time).</summary>
		public ICollection SelectedNodes
		{
			get { return _tree.SelectedNode == null ? new ArrayList() : new ArrayList { _tree.SelectedNode }; }
		}

		/// <summary>The tree itself, for a host that selects nodes.</summary>
		public TreeView Tree
		{
			get { return _tree; }
		}

		/// <summary>Rebuilds the text and consent text of the selected node's case.</summary>
		public void RefreshActiveNodeConsentInfo()
		{
			TreeNode node = _tree.SelectedNode;
			while (node != null && !(node is RallatoCaseNode))
				node = node.Parent;
			if (node != null)
				((RallatoCaseNode)node).RefreshConsentInfo();
		}

		private void Tree_AfterSelect(object sender, TreeViewEventArgs e)
		{
			TxCase txCase = e.Node is RallatoNode ? ((RallatoNode)e.Node).Case : null;
			bool caseChanged = txCase != _selectedCase;
			_selectedCase = txCase;
			After_SelectionChangedHandler?.Invoke(this, txCase, caseChanged);
		}
	}
}

using System;
using System.Windows.Forms;
using FamilyEdit.Data;
using FamilyEdit.Interfaces;
using FamilyEdit.Presenters;

namespace FamilyEdit.Controls
{
	/// <summary>
	/// Wizard page of a merge: both families' balances and the merged family's, which
	/// BalancesMergeCtlPresenter works out when the page loads.
	/// </summary>
	public class BalancesMergeCtl : UserControl, IBalancesMergeCtl
	{
		private readonly Label _family1Balance = new Label { AutoSize = true };
		private readonly Label _family2Balance = new Label { AutoSize = true };
		private readonly Label _mergedFamily = new Label { AutoSize = true };
		private readonly BalancesMergeCtlPresenter _presenter;

		public event EventHandler OnFormLoad;

		public BalancesMergeCtl()
		{
			Dock = DockStyle.Fill;
			var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 3 };
			table.Controls.Add(new Label { Text = "Family 1 Balance:", AutoSize = true }, 0, 0);
			table.Controls.Add(_family1Balance, 1, 0);
			table.Controls.Add(new Label { Text = "Family 2 Balance:", AutoSize = true }, 0, 1);
			table.Controls.Add(_family2Balance, 1, 1);
			table.Controls.Add(new Label { Text = "Merged Family Balance:", AutoSize = true }, 0, 2);
			table.Controls.Add(_mergedFamily, 1, 2);
			Controls.Add(table);
			_presenter = new BalancesMergeCtlPresenter(this);
			Load += (s, e) => OnFormLoad?.Invoke(this, EventArgs.Empty);
		}

		public void SetUnitOfWork(IFamilyEditUnitOfWork unitOfWork)
		{
			_presenter.SetUnitOfWork(unitOfWork);
		}

		public string Family1BalanceLblText { get => _family1Balance.Text; set => _family1Balance.Text = value; }
		public string Family2BalanceLblText { get => _family2Balance.Text; set => _family2Balance.Text = value; }
		public string MergedFamilyLblText { get => _mergedFamily.Text; set => _mergedFamily.Text = value; }
	}
}

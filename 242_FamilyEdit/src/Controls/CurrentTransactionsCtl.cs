using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FamilyEdit.Data;
using FamilyEdit.Interfaces;
using FamilyEdit.Presenters;

namespace FamilyEdit.Controls
{
	/// <summary>
	/// Wizard page listing the moved patients' current transactions, with each family's balance
	/// before and after they move; CurrentTransactionsCtlPresenter fills it when the page loads.
	/// </summary>
	public class CurrentTransactionsCtl : UserControl, ICurrentTransactionsCtl
	{
		private readonly ListView _transactions = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
		private readonly Label _f1Total = new Label { AutoSize = true };
		private readonly Label _f2Total = new Label { AutoSize = true };
		private readonly Label _f1Before = new Label { AutoSize = true };
		private readonly Label _f1After = new Label { AutoSize = true };
		private readonly Label _f2Before = new Label { AutoSize = true };
		private readonly Label _f2After = new Label { AutoSize = true };
		private readonly CurrentTransactionsCtlPresenter _presenter;
		private List<ITransactionDto> _movedTransactions = new List<ITransactionDto>();

		public event EventHandler CurrTransCtlFormLoadEvent;

		public CurrentTransactionsCtl()
		{
			Dock = DockStyle.Fill;
			foreach (string column in new[] { "Date", "Name", "Code", "Description", "Amount", "Prov", "Family" })
				_transactions.Columns.Add(column, 90);
			var totals = new TableLayoutPanel { Dock = DockStyle.Bottom, ColumnCount = 4, RowCount = 3, AutoSize = true };
			totals.Controls.Add(new Label { Text = "Family 1 current transactions moved:", AutoSize = true }, 0, 0);
			totals.Controls.Add(_f1Total, 1, 0);
			totals.Controls.Add(new Label { Text = "Family 2 current transactions moved:", AutoSize = true }, 2, 0);
			totals.Controls.Add(_f2Total, 3, 0);
			totals.Controls.Add(new Label { Text = "Family 1 balance before:", AutoSize = true }, 0, 1);
			totals.Controls.Add(_f1Before, 1, 1);
			totals.Controls.Add(new Label { Text = "Family 2 balance before:", AutoSize = true }, 2, 1);
			totals.Controls.Add(_f2Before, 3, 1);
			totals.Controls.Add(new Label { Text = "Family 1 balance after:", AutoSize = true }, 0, 2);
			totals.Controls.Add(_f1After, 1, 2);
			totals.Controls.Add(new Label { Text = "Family 2 balance after:", AutoSize = true }, 2, 2);
			totals.Controls.Add(_f2After, 3, 2);
			Controls.Add(_transactions);
			Controls.Add(totals);
			_presenter = new CurrentTransactionsCtlPresenter(this);
			Load += (s, e) => CurrTransCtlFormLoadEvent?.Invoke(this, EventArgs.Empty);
		}

		public string F1TotCurTransLblText { get => _f1Total.Text; set => _f1Total.Text = value; }
		public string F2TotCurTransLblText { get => _f2Total.Text; set => _f2Total.Text = value; }
		public string F1BalBeforeCurTransMovedLblText { get => _f1Before.Text; set => _f1Before.Text = value; }
		public string F1BalAfterCurTransMovedLblText { get => _f1After.Text; set => _f1After.Text = value; }
		public string F2BalBeforeCurTransMovedLblText { get => _f2Before.Text; set => _f2Before.Text = value; }
		public string F2BalAfterCurTransMovedLblText { get => _f2After.Text; set => _f2After.Text = value; }

		public List<ITransactionDto> MovedPatientsCurrentTransactionsList
		{
			get => _movedTransactions;
			set
			{
				_movedTransactions = value ?? new List<ITransactionDto>();
				_transactions.Items.Clear();
				foreach (ITransactionDto t in _movedTransactions)
					_transactions.Items.Add(new ListViewItem(new[] { t.Date.ToShortDateString(), t.Name, t.Code, t.Description, t.Amount, t.Prov, t.Family }));
			}
		}

		public void SetUnitOfWork(IEnumerable<IPatientInfoDao> Family1InfoList, IEnumerable<IPatientInfoDao> Family2InfoList, List<IPatientTileEllenia> Family1Mod, List<IPatientTileEllenia> Family2Mod, List<IFullDefDto> DefinitionsDto)
		{
			_presenter.SetUnitOfWork(Family1InfoList, Family2InfoList, Family1Mod, Family2Mod, DefinitionsDto);
		}
	}
}

using System;
using System.Drawing;
using System.Windows.Forms;
using FamilyEdit.Data;
using FamilyEdit.Interfaces;
using FamilyEdit.Presenters;

namespace FamilyEdit.Controls
{
	/// <summary>
	/// Wizard page listing what the family edit will change: rows of labels that WarningsCtlPresenter
	/// fills by row index and column (section titles in bold).
	/// </summary>
	public class WarningsCtl : UserControl, IWarningsCtl
	{
		private const int ColumnCount = 3;
		private readonly TableLayoutPanel _table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = ColumnCount, AutoScroll = true };
		private readonly WarningsCtlPresenter _presenter;

		public event EventHandler OnFormLoadEvent;

		public WarningsCtl()
		{
			Dock = DockStyle.Fill;
			for (int i = 0; i < ColumnCount; i++)
				_table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			Controls.Add(_table);
			_presenter = new WarningsCtlPresenter(this);
			Load += (s, e) => OnFormLoadEvent?.Invoke(this, EventArgs.Empty);
		}

		public void SetUnitOfWork(IFamilyEditUnitOfWork unitOfWork)
		{
			_presenter.SetUnitOfWork(unitOfWork);
		}

		public void SetLabel(int labelIndex, string text, bool isBold = false, int column = 0)
		{
			Label label = _table.GetControlFromPosition(column, labelIndex) as Label;
			if (label == null)
			{
				label = new Label { AutoSize = true };
				_table.Controls.Add(label, column, labelIndex);
			}
			label.Text = text;
			label.Font = new Font(Font, isBold ? FontStyle.Bold : FontStyle.Regular);
		}
	}
}

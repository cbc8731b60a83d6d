using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Rallato.Controls.TxPresenter.Helper_Forms
{
	/// <summary>
	/// A setup dialog over a list of stored names: the list, a text box, and Add, Change and Delete
	/// buttons that write at once. The owner says how the rows are read and written.
	/// </summary>
	internal class DefinitionListForm : Form
	{
		private readonly ListBox _list = new ListBox();
		private readonly TextBox _text = new TextBox();
		private readonly Func<IEnumerable<KeyValuePair<object, string>>> _load;

		public DefinitionListForm(string title, Func<IEnumerable<KeyValuePair<object, string>>> load,
			Action<string> add, Action<object, string> change, Action<object> delete)
		{
			_load = load;
			Text = title;
			ClientSize = new Size(360, 300);
			StartPosition = FormStartPosition.CenterParent;
			FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34 };
			if (add != null)
				buttons.Controls.Add(Button("Add", () => { if (_text.Text.Trim().Length > 0) add(_text.Text.Trim()); }));
			if (change != null)
				buttons.Controls.Add(Button("Change", () => { if (Selected != null) change(Selected, _text.Text.Trim()); }));
			if (delete != null)
				buttons.Controls.Add(Button("Delete", () => { if (Selected != null) delete(Selected); }));
			Button close = new Button { Text = "Close", DialogResult = DialogResult.OK };
			buttons.Controls.Add(close);
			CancelButton = close;
			_text.Dock = DockStyle.Bottom;
			_list.Dock = DockStyle.Fill;
			_list.DisplayMember = "Value";
			_list.SelectedIndexChanged += (s, e) => { if (_list.SelectedItem != null) _text.Text = ((KeyValuePair<object, string>)_list.SelectedItem).Value; };
			Controls.Add(_list);
			Controls.Add(_text);
			Controls.Add(buttons);
			Reload();
		}

		private object Selected
		{
			get { return _list.SelectedItem == null ? null : ((KeyValuePair<object, string>)_list.SelectedItem).Key; }
		}

		private Button Button(string text, Action action)
		{
			Button button = new Button { Text = text };
			button.Click += (s, e) => { action(); Reload(); };
			return button;
		}

		private void Reload()
		{
			_list.Items.Clear();
			foreach (KeyValuePair<object, string> row in _load())
				_list.Items.Add(row);
		}
	}
}

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Common;
using Rallato.PORep;

namespace Rallato.Controls.DUG
{
	/// <summary>
	/// Lets the user choose and order the columns of a column layout (DUG meta data): one checked
	/// list item per column, in the columns' order (OriginX), checked where the column is not
	/// hidden; Up/Down move the selected column, Show/Hide check or uncheck it.
	/// </summary>
	public class MetadataCustomerizerControl : UserControl
	{
		private readonly CheckedListBox _list = new CheckedListBox();
		private readonly Button _up = new Button();
		private readonly Button _down = new Button();
		private readonly Button _show = new Button();
		private readonly Button _hide = new Button();
		private DUGMetaData _metaData;
		private bool _upDownShown = true;
		private bool _hideShowShown = true;

		public MetadataCustomerizerControl()
		{
			_list.CheckOnClick = true;
			_list.IntegralHeight = false;
			_list.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			_up.Text = "Up";
			_down.Text = "Down";
			_show.Text = "Show";
			_hide.Text = "Hide";
			foreach (Button button in new[] { _up, _down, _show, _hide })
			{
				button.Anchor = AnchorStyles.Top | AnchorStyles.Right;
				button.Size = new Size(60, 23);
				Controls.Add(button);
			}
			Controls.Add(_list);
			_up.Click += (s, e) => Move(-1);
			_down.Click += (s, e) => Move(1);
			_show.Click += (s, e) => CheckSelected(true);
			_hide.Click += (s, e) => CheckSelected(false);
			Size = new Size(248, 208);
			LayoutButtons();
		}

		/// <summary>The columns; setting them fills the list.</summary>
		public DUGMetaData MetaData
		{
			get { return _metaData; }
			set { Refresh(value); }
		}

		/// <summary>Shows or hides the Up/Down and the Show/Hide buttons.</summary>
		public void SetVisibleButtons(bool upDown, bool hideShow)
		{
			_upDownShown = upDown;
			_hideShowShown = hideShow;
			_up.Visible = _down.Visible = upDown;
			_show.Visible = _hide.Visible = hideShow;
			LayoutButtons();
		}

		/// <summary>Fills the list from these columns, in their order.</summary>
		public void Refresh(DUGMetaData metaData)
		{
			_metaData = metaData;
			_list.Items.Clear();
			if (metaData == null)
				return;
			List<DUGMetaDataElement> columns = new List<DUGMetaDataElement>();
			foreach (DUGMetaDataElement element in metaData)
				columns.Add(element);
			columns.Sort((a, b) => a.OriginX.CompareTo(b.OriginX));
			foreach (DUGMetaDataElement element in columns)
				_list.Items.Add(element.ColumnAlias, (element.ColumnState & EDefaultColumnState.Hide) != EDefaultColumnState.Hide);
		}

		public int Count()
		{
			return _list.Items.Count;
		}

		public string ItemText(int index)
		{
			return (string)_list.Items[index];
		}

		public bool ItemChecked(int index)
		{
			return _list.GetItemChecked(index);
		}

		private void Move(int step)
		{
			int index = _list.SelectedIndex;
			int target = index + step;
			if (index < 0 || target < 0 || target >= _list.Items.Count)
				return;
			object item = _list.Items[index];
			bool isChecked = _list.GetItemChecked(index);
			_list.Items.RemoveAt(index);
			_list.Items.Insert(target, item);
			_list.SetItemChecked(target, isChecked);
			_list.SelectedIndex = target;
		}

		private void CheckSelected(bool isChecked)
		{
			if (_list.SelectedIndex >= 0)
				_list.SetItemChecked(_list.SelectedIndex, isChecked);
		}

		private void LayoutButtons()
		{
			bool anyButton = _upDownShown || _hideShowShown;
			int listWidth = anyButton ? Width - 68 : Width;
			_list.Bounds = new Rectangle(0, 0, Math.Max(listWidth, 20), Height);
			int y = 0;
			foreach (Button button in new[] { _up, _down, _show, _hide })
			{
				if ((button == _up || button == _down) ? !_upDownShown : !_hideShowShown)
					continue;
				button.Location = new Point(Width - 62, y);
				y += 28;
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			LayoutButtons();
		}
	}
}

// Stand-in for Welvavel's SearchBar: a text box with a cue text that filters its bound list as the user types.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Rallato.Controls.Welvavel
{
	public partial class SearchBar : UserControl
	{
		private readonly TextBox _textBox = new TextBox();
		private string _cueText = string.Empty;
		private bool _cueShown;

		public SearchBar()
		{
			_textBox.Dock = DockStyle.Fill;
			_textBox.TextChanged += (s, e) =>
			{
				// Typing over the cue turns it into search text.
				if (_cueShown && _textBox.Text != _cueText)
				{
					_cueShown = false;
					_textBox.ForeColor = SystemColors.WindowText;
				}
				Search();
			};
			_textBox.Enter += (s, e) => ShowCue(false);
			_textBox.Leave += (s, e) => ShowCue(true);
			Controls.Add(_textBox);
			Height = _textBox.PreferredHeight;
		}

		/// <summary>
		/// Raised whenever the search text changes (the list is filtered by then).
		/// </summary>
		public event EventHandler CueTextChanged;

		public ObjectListView BoundControl { get; set; }
		public bool ClearSelectionOnSearch { get; set; }

		public string CueText
		{
			get { return _cueText; }
			set
			{
				_cueText = value ?? string.Empty;
				if (_cueShown)
				{
					_cueShown = false;
					_textBox.Text = string.Empty;
				}
				ShowCue(!_textBox.Focused);
			}
		}

		/// <summary>
		/// The search text; empty while the cue shows.
		/// </summary>
		public override string Text
		{
			get { return _cueShown ? string.Empty : _textBox.Text; }
			set { _textBox.Text = value; }
		}

		public void ClearSearch()
		{
			if (Text.Length > 0)
			{
				_textBox.Text = string.Empty;
				ShowCue(!_textBox.Focused);
			}
		}

		private void ShowCue(bool show)
		{
			if (show && !_cueShown && _textBox.Text.Length == 0)
			{
				_cueShown = true;
				_textBox.ForeColor = SystemColors.GrayText;
				_textBox.Text = _cueText;
			}
			else if (!show && _cueShown)
			{
				_cueShown = false;
				_textBox.ForeColor = SystemColors.WindowText;
				_textBox.Text = string.Empty;
			}
		}

		private void Search()
		{
			if (BoundControl == null)
			{
				return;
			}
			if (ClearSelectionOnSearch)
			{
				BoundControl.ClearSelectedItems();
			}
			BoundControl.FilterByText(Text);
			SearchAdditionalBoundControls();
			CueTextChanged?.Invoke(this, EventArgs.Empty);
		}
	}
}

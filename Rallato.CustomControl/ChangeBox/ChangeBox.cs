// The suite's own change box (not in the tree): a description label, a text box with the new value and a
// secondary label with the value it replaces; the description turns ChangedLabelColor while the text
// differs from InitialText.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Rallato.CustomControl.ChangeBox
{
	public class ChangeBox : UserControl
	{
		private readonly Label _description = new Label();
		private readonly TextBox _textBox = new TextBox();
		private readonly Label _secondary = new Label();
		private string _initialText = string.Empty;
		private Color _linkedLabelColor = Color.Navy;
		private Color _changedLabelColor = Color.Red;

		public ChangeBox()
		{
			_description.AutoSize = false;
			_description.Dock = DockStyle.Left;
			_description.Width = 90;
			_description.TextAlign = ContentAlignment.MiddleLeft;
			_secondary.AutoSize = false;
			_secondary.Dock = DockStyle.Right;
			_secondary.Width = 120;
			_secondary.TextAlign = ContentAlignment.MiddleLeft;
			_textBox.Dock = DockStyle.Fill;
			_textBox.TextChanged += (s, e) => UpdateColor();
			_textBox.Leave += (s, e) => OnLeave(e);
			Controls.Add(_textBox);
			Controls.Add(_secondary);
			Controls.Add(_description);
			Height = _textBox.PreferredHeight;
			UpdateColor();
		}

		public string DescriptionLabel { get { return _description.Text; } set { _description.Text = value; } }

		public string SecondaryLabel { get { return _secondary.Text; } set { _secondary.Text = value; } }

		/// <summary>The value the box started with; TextHadBeenModified compares against it.</summary>
		public string InitialText
		{
			get { return _initialText; }
			set { _initialText = value ?? string.Empty; UpdateColor(); }
		}

		public string TextBoxValue { get { return _textBox.Text; } set { _textBox.Text = value ?? string.Empty; } }

		public bool TextHadBeenModified { get { return _textBox.Text != _initialText; } }

		public int MaxLength { get { return _textBox.MaxLength; } set { _textBox.MaxLength = value; } }

		public bool ReadOnly { get { return _textBox.ReadOnly; } set { _textBox.ReadOnly = value; } }

		/// <summary>A label elsewhere on the form that follows this box's colour.</summary>
		public Label LabelControl { get; set; }

		public Color LinkedLabelColor { get { return _linkedLabelColor; } set { _linkedLabelColor = value; UpdateColor(); } }

		public Color ChangedLabelColor { get { return _changedLabelColor; } set { _changedLabelColor = value; UpdateColor(); } }

		private void UpdateColor()
		{
			Color c = TextHadBeenModified ? _changedLabelColor : _linkedLabelColor;
			_description.ForeColor = c;
			if (LabelControl != null)
				LabelControl.ForeColor = c;
		}
	}
}

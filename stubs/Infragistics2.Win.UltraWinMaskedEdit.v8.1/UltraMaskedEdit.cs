// Stand-in for Infragistics' UltraMaskedEdit: a TextBox that takes only what its input mask allows
// ('n' or '#' a digit, '&' or 'C' any character, as many as the mask's length); Value is the text
// as the EditAs type (an int for Integer), or DBNull when nothing is typed.
using System;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	public enum EditAsType
	{
		UseSpecifiedMask = 0,
		String = 1,
		Integer = 2,
		Number = 3,
		Double = 4
	}

	public partial class UltraMaskedEdit : TextBox
	{
		private string inputMask = string.Empty;

		public EditAsType EditAs { get; set; }
		public char PromptChar { get; set; } = '_';

		public string InputMask
		{
			get { return inputMask; }
			set
			{
				inputMask = value ?? string.Empty;
				MaxLength = inputMask.Length > 0 ? inputMask.Length : 32767;
			}
		}

		public object Value
		{
			get
			{
				string text = Text.Trim();
				if (text.Length == 0)
					return DBNull.Value;
				if (EditAs == EditAsType.Integer)
					return int.Parse(text);
				if (EditAs == EditAsType.Number || EditAs == EditAsType.Double)
					return double.Parse(text.Replace(PromptChar.ToString(), string.Empty), System.Globalization.CultureInfo.InvariantCulture);
				return text;
			}
			set { Text = value == null || value == DBNull.Value ? string.Empty : value.ToString(); }
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if (!char.IsControl(e.KeyChar))
			{
				int position = SelectionStart;
				char mask = position < inputMask.Length ? inputMask[position] : '&';
				if ((mask == 'n' || mask == '#' || mask == '9' || EditAs == EditAsType.Integer) && !char.IsDigit(e.KeyChar))
					e.Handled = true;
			}
			base.OnKeyPress(e);
		}
	}
}

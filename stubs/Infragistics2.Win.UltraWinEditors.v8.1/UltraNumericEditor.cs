// Stand-in for Infragistics' UltraNumericEditor: a text box for a whole number; Value is the int typed in,
// or null (Nullable) when the box is empty or holds no number within MinValue..MaxValue.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
	public class UltraNumericEditor : TextBox, ISupportInitialize
	{
		public string MaskInput { get; set; }
		public object MaxValue { get; set; } = int.MaxValue;
		public object MinValue { get; set; } = int.MinValue;
		public bool Nullable { get; set; }
		public char PromptChar { get; set; }

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		public object Value
		{
			get
			{
				if (int.TryParse(Text.Trim(), out int number)
					&& number >= Convert.ToInt64(MinValue) && number <= Convert.ToInt64(MaxValue))
					return number;
				return Nullable ? null : (object)0;
			}
			set { Text = value == null || value == DBNull.Value ? "" : Convert.ToString(value); }
		}
	}
}

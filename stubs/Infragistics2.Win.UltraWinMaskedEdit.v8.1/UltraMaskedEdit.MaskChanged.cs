// Stand-in for Infragistics' UltraMaskedEdit (continued): the bounds of a Number editor and the
// MaskChanged event, raised when a key changes the text.
using System;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	public class MaskChangedEventArgs : EventArgs
	{
		public MaskChangedEventArgs(string text)
		{
			Text = text;
		}

		public string Text { get; private set; }
	}

	public partial class UltraMaskedEdit
	{
		public delegate void MaskChangedEventHandler(object sender, MaskChangedEventArgs e);

		public event MaskChangedEventHandler MaskChanged;
		public event EventHandler ValueChanged;

		public object MaxValue { get; set; }
		public object MinValue { get; set; }

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			MaskChanged?.Invoke(this, new MaskChangedEventArgs(Text));
			ValueChanged?.Invoke(this, EventArgs.Empty);
		}
	}
}

// Stand-in for Infragistics' UltraColorPicker custom colours and drop-down events: the 16 custom
// colours the colour dialog offers, BeforeDropDown (cancelable) before the dialog opens,
// AfterCloseUp after it closes, ColorChanged on every change of the colour.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace Infragistics.Win.UltraWinEditors
{
	public class CustomColor
	{
		public Color Color { get; set; } = Color.White;
	}

	public partial class UltraColorPicker
	{
		public event EventHandler ColorChanged;
		public event CancelEventHandler BeforeDropDown;
		public event EventHandler AfterCloseUp;

		public CustomColor[] CustomColors { get; } = Enumerable.Range(0, 16).Select(i => new CustomColor()).ToArray();

		private int[] CustomColorsWin32
		{
			get { return CustomColors.Select(c => ColorTranslator.ToWin32(c.Color)).ToArray(); }
		}
	}
}

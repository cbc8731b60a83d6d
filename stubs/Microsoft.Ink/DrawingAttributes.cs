// Stand-in for Microsoft.Ink's DrawingAttributes: how a stroke is drawn. Width and height are in ink
// space (HIMETRIC); Transparency 0 is opaque, 255 invisible. The default pen is black, 53 wide.
using System;
using System.Drawing;
using System.Globalization;

namespace Microsoft.Ink
{
	public class DrawingAttributes
	{
		public float Width { get; set; } = 53f;

		public float Height { get; set; } = 53f;

		public Color Color { get; set; } = Color.Black;

		public byte Transparency { get; set; }

		public PenTip PenTip { get; set; } = PenTip.Ball;

		public DrawingAttributes Clone()
		{
			return (DrawingAttributes)MemberwiseClone();
		}

		/// <summary>The attributes as the stroke token of the saved ink: "#RRGGBB;transparency;width;height;tip".</summary>
		internal string ToToken()
		{
			return string.Format(CultureInfo.InvariantCulture, "#{0:X2}{1:X2}{2:X2};{3};{4};{5};{6}",
				Color.R, Color.G, Color.B, Transparency, Width, Height, (int)PenTip);
		}

		internal static DrawingAttributes Parse(string token)
		{
			string[] parts = token.Substring(1).Split(';');
			if (parts.Length != 5 || parts[0].Length != 6)
				throw new ArgumentException("The ink data is not in the stand-in's stroke format.", "data");
			return new DrawingAttributes
			{
				Color = Color.FromArgb(255, Color.FromArgb(int.Parse(parts[0], NumberStyles.HexNumber, CultureInfo.InvariantCulture))),
				Transparency = byte.Parse(parts[1], CultureInfo.InvariantCulture),
				Width = float.Parse(parts[2], CultureInfo.InvariantCulture),
				Height = float.Parse(parts[3], CultureInfo.InvariantCulture),
				PenTip = (PenTip)int.Parse(parts[4], CultureInfo.InvariantCulture)
			};
		}
	}
}

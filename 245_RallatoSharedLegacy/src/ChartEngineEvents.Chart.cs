using System.Drawing;

namespace Rallato.Shared
{
	public partial class ToothRightClickedEventArg
	{
		/// <summary>Where the tooth was clicked, in the engine control's coordinates.</summary>
		public Point Point
		{
			get { return new Point(X, Y); }
		}
	}

	public partial class ToothIconsEx
	{
		/// <summary>Puts the glyph in the first free slot (left, mid-left, mid-right, right) under its key; false when all four are taken.</summary>
		public bool SetNextGlyph(Image glyph, string key)
		{
			if (LeftIcon == null) { LeftIcon = glyph; LeftKey = key; return true; }
			if (MidLeftIcon == null) { MidLeftIcon = glyph; MidLeftKey = key; return true; }
			if (MidRightIcon == null) { MidRightIcon = glyph; MidRightKey = key; return true; }
			if (RightIcon == null) { RightIcon = glyph; RightKey = key; return true; }
			return false;
		}
	}
}

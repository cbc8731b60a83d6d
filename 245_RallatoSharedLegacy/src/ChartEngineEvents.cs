using System.Drawing;
using Rallato.Common.Mouth;

namespace Rallato.Shared
{
	/// <summary>Which chart engine draws the chart.</summary>
	public enum EEngineFlavor
	{
		eRallatoWindowsEngine = 0,
		eRallato3DEngine = 1,
		// The 3D engine (270) showing the arches seen from above rather than the whole mouth.
		Arch = 2,
		// No engine shown yet (the chart's mode before its first engine is set).
		None = -1,
	}

	/// <summary>A right click on a tooth of a chart engine, at the control's X, Y.</summary>
	public partial class ToothRightClickedEventArg
	{
		public ToothRightClickedEventArg(EToothPosition toothPosition, int x, int y)
		{
			ToothPosition = toothPosition;
			X = x;
			Y = y;
		}

		public EToothPosition ToothPosition { get; private set; }
		public int X { get; private set; }
		public int Y { get; private set; }
	}

	public delegate void ToothRightClickHandler(ToothRightClickedEventArg e);

	/// <summary>A click on an odontogram glyph (a tooth icon with a key) of a chart engine.</summary>
	public class OdontogramClickedEventArg
	{
		public OdontogramClickedEventArg(EToothPosition toothPosition, string key)
		{
			ToothPosition = toothPosition;
			Key = key;
		}

		public EToothPosition ToothPosition { get; private set; }
		public string Key { get; private set; }
	}

	public delegate void OdontogramGlyphClickedHandler(OdontogramClickedEventArg e);

	/// <summary>
	/// Tooth icons that can be clicked: each icon has a key, and the engine keeps where it drew it.
	/// </summary>
	public partial class ToothIconsEx : ToothIcons
	{
		public string LeftKey { get; set; } = string.Empty;
		public string MidLeftKey { get; set; } = string.Empty;
		public string MidRightKey { get; set; } = string.Empty;
		public string RightKey { get; set; } = string.Empty;

		public RectangleF LeftRect { get; set; }
		public RectangleF MidLeftRect { get; set; }
		public RectangleF MidRightRect { get; set; }
		public RectangleF RightRect { get; set; }
	}
}

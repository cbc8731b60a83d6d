using System;
using Rallato.Common.Mouth;

namespace Rallato.Shared
{
	/// <summary>
	/// A tooth chart engine (268's 2D control, 270's 3D control) as the chart's parts see it.
	/// </summary>
	public interface IChartEngine
	{
		/// <summary>Raised after the engine has painted the chart, so that overlays (notations) draw again.</summary>
		event EventHandler AfterPaintEvent;

		/// <summary>Raised when the user's tooth selection changes.</summary>
		event SelectionChangedHandler SelectionChanged;

		/// <summary>The tooth positions selected now; never null. Setting it selects those teeth.</summary>
		EToothPosition[] SelectedToothPositions { get; set; }

		/// <summary>Whether the user may select teeth.</summary>
		bool SelectionEnabled { get; set; }

		/// <summary>The engine's view (2D; the 3D engine's arch or full mouth).</summary>
		EEngineFlavor EngineMode { get; set; }

		/// <summary>Paints the chart into the bitmap; false when it could not.</summary>
		bool ToBitmap(System.Drawing.Bitmap bmp);

		/// <summary>Sets the indicator icons of the 32 tooth positions (slot i is position i+1).</summary>
		void SetToothIcons(ToothIcons[] icons);
	}
}

using System;

namespace Rallato.Shared.Settings.Chart
{
	/// <summary>
	/// The tooth image sets that a chart engine draws; the 2D engine builds Shaded and Outline in,
	/// the others come from "Rallato.Chart.Engine2D.Set{value}.dat" beside the exes.
	/// </summary>
	public enum EToothSets
	{
		Shaded = 0,
		LightShaded = 1,
		ShadeGray = 2,
		Outline = 3,
		ColoredOutline = 4,
	}

	/// <summary>How the chart's background is filled.</summary>
	public enum EBackgroundStyle
	{
		Flat = 0,
		Radial = 1,
	}

	/// <summary>Which of the chart display settings changed (ChartAppearanceEventArgs.flags).</summary>
	[Flags]
	public enum EChangedSettingsFlag
	{
		None = 0,
		TreatmentPlanColor = 0x0001,
		CompletedWorkColor = 0x0002,
		ExistingWorkColor = 0x0004,
		ExistingOtherWorkColor = 0x0008,
		ConditionColor = 0x0010,
		InnerColor = 0x0020,
		GingivaColor = 0x0040,
		SelectionColor = 0x0080,
		NumberColor = 0x0100,
		ShowGingivaLines = 0x0200,
		BackgroundStyle = 0x0400,
		LandRLegends = 0x0800,
		TeethSet = 0x1000,
		NumberSystem = 0x2000,
	}
}

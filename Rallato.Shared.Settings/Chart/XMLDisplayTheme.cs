using System.Drawing;
using Rallato.XMLEngine;

namespace Rallato.Shared.Settings.Chart
{
	/// <summary>
	/// One set of chart display settings (colours, background, tooth set), as the chart saves it
	/// in its layout and theme files (160's XML engine).
	/// </summary>
	[XMLDocument("DisplayTheme")]
	public partial class XMLDisplayTheme
	{
		public XMLDisplayTheme()
		{
			TreatmentPlanColor = Color.Red;
			CompletedWorkColor = Color.Blue;
			ExistingWorkColor = Color.Green;
			ExistingOtherWorkColor = Color.DarkGoldenrod;
			ConditionColor = Color.Purple;
			InnerColor = Color.White;
			GingivaColor = Color.MistyRose;
			SelectionColor = Color.LightSkyBlue;
			NumberColor = Color.Black;
			ShowGingivaLines = true;
			BackgroundStyle = EBackgroundStyle.Radial;
			ShowLandRLegend = true;
			TeethSet = EToothSets.Shaded;
		}

		[XMLSingleNode("TreatmentPlanColor")] public Color TreatmentPlanColor { get; set; }
		[XMLSingleNode("CompletedWorkColor")] public Color CompletedWorkColor { get; set; }
		[XMLSingleNode("ExistingWorkColor")] public Color ExistingWorkColor { get; set; }
		[XMLSingleNode("ExistingOtherWorkColor")] public Color ExistingOtherWorkColor { get; set; }
		[XMLSingleNode("ConditionColor")] public Color ConditionColor { get; set; }
		[XMLSingleNode("InnerColor")] public Color InnerColor { get; set; }
		[XMLSingleNode("GingivaColor")] public Color GingivaColor { get; set; }
		[XMLSingleNode("SelectionColor")] public Color SelectionColor { get; set; }
		[XMLSingleNode("NumberColor")] public Color NumberColor { get; set; }

		[XMLSingleNode("ShowGingivaLines")] public bool ShowGingivaLines { get; set; }
		[XMLSingleNode("BackgroundStyle")] public EBackgroundStyle BackgroundStyle { get; set; }
		[XMLSingleNode("ShowLandRLegend")] public bool ShowLandRLegend { get; set; }
		[XMLSingleNode("TeethSet")] public EToothSets TeethSet { get; set; }

		/// <summary>The flags of every setting in which this theme differs from <paramref name="other"/>.</summary>
		public EChangedSettingsFlag Differences(XMLDisplayTheme other)
		{
			EChangedSettingsFlag flags = EChangedSettingsFlag.None;
			if (TreatmentPlanColor != other.TreatmentPlanColor) flags |= EChangedSettingsFlag.TreatmentPlanColor;
			if (CompletedWorkColor != other.CompletedWorkColor) flags |= EChangedSettingsFlag.CompletedWorkColor;
			if (ExistingWorkColor != other.ExistingWorkColor) flags |= EChangedSettingsFlag.ExistingWorkColor;
			if (ExistingOtherWorkColor != other.ExistingOtherWorkColor) flags |= EChangedSettingsFlag.ExistingOtherWorkColor;
			if (ConditionColor != other.ConditionColor) flags |= EChangedSettingsFlag.ConditionColor;
			if (InnerColor != other.InnerColor) flags |= EChangedSettingsFlag.InnerColor;
			if (GingivaColor != other.GingivaColor) flags |= EChangedSettingsFlag.GingivaColor;
			if (SelectionColor != other.SelectionColor) flags |= EChangedSettingsFlag.SelectionColor;
			if (NumberColor != other.NumberColor) flags |= EChangedSettingsFlag.NumberColor;
			if (ShowGingivaLines != other.ShowGingivaLines) flags |= EChangedSettingsFlag.ShowGingivaLines;
			if (BackgroundStyle != other.BackgroundStyle) flags |= EChangedSettingsFlag.BackgroundStyle;
			if (ShowLandRLegend != other.ShowLandRLegend) flags |= EChangedSettingsFlag.LandRLegends;
			if (TeethSet != other.TeethSet) flags |= EChangedSettingsFlag.TeethSet;
			return flags;
		}
	}
}

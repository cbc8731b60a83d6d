using Rallato.Common.Mouth;
using Rallato.Shared.Settings.Chart;

namespace Rallato.Chart.Engine2D
{
	/// <summary>Writes a tooth number in the chart's numbering system.</summary>
	internal static class ToothNumbering
	{
		public static string ConvertToothNumber(ERallatoToothNumber toothNumber)
		{
			return toothNumber.StringValue(ChartAppearance.NumberSystem);
		}
	}
}

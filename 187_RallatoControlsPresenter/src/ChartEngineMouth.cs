using Rallato.POAssist.Progress.Mouth;
using Rallato.Shared;

namespace Rallato.Controls.Presenter
{
	/// <summary>
	/// The mouth a chart engine paints. 245's IChartEngine cannot name POAssist's IChartMouthFilter
	/// (POAssist is built on 245); the engines (268's and 270's controls) take it as
	/// Rallato.Chart.IChartEngine, the chart window's view of them.
	/// </summary>
	public static class ChartEngineMouth
	{
		extension(IChartEngine engine)
		{
			public IChartMouthFilter Mouth
			{
				get { return ((Rallato.Chart.IChartEngine)engine).Mouth; }
				set { ((Rallato.Chart.IChartEngine)engine).Mouth = value; }
			}
		}
	}
}

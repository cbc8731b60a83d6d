using Rallato.Common.Mouth;
using Rallato.POAssist.Progress;
using Rallato.POAssist.Progress.Mouth;
using Rallato.Shared;

namespace Rallato.Chart
{
    /// <summary>
    /// A tooth chart engine as the chart window (243) drives it: the shared engine (245's
    /// IChartEngine) with the patient's mouth it paints, the part of the mouth shown, right
    /// clicks, and the tooth glyphs. The engines of namespace Rallato.Chart.*
    /// (268's 2D control, 270's 3D control) implement it.
    /// </summary>
    public interface IChartEngine : Rallato.Shared.IChartEngine
    {
        IChartMouthFilter Mouth { get; set; }

        EChartViewFlavor ChartView { get; set; }

        bool RightClickEnabled { get; set; }

        event ToothRightClickHandler ToothRightClicked;

        event OdontogramGlyphClickedHandler OdontogramClicked;

        ToothIcons GetToothIcon(EToothPosition toothPosition);

        void SetToothIcons(EToothPosition toothPosition, ToothIcons icons);
    }
}

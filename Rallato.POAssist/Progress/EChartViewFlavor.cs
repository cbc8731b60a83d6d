namespace Rallato.POAssist.Progress
{
    /// <summary>
    /// The part of the mouth that a chart engine shows. The single-tooth views are counted from
    /// ToothOne: ToothOne + n shows tooth position n + 1 (n = 0..31).
    /// </summary>
    public enum EChartViewFlavor
    {
        Invalid = -1,
        FullMouth = 0,
        ViewSmallChart,
        SingleUpperArch,
        SingleLowerArch,
        SingleUpperRight,
        SingleUpperLeft,
        SingleLowerLeft,
        SingleLowerRight,
        SingleRightQuad,
        SingleLeftQuad,
        NotationsOnly,
        ToothOne,
    }
}

/*
 * Holds the switches and colours used when painting a chart: background fill, gingival lines,
 * number circles, number colour and centre line colour. The gingival-line flag and the number
 * colour are copied from ChartAppearance as each instance is constructed, so later appearance
 * changes reach only instances created afterwards.
 */
using System.Drawing;
using Rallato.Shared.Settings.Chart;
using Rallato.Common.Mouth;
using Rallato.Common.Progress;

namespace Rallato.Chart.Engine2D
{
  public class PaintOptions
  {
    bool _FillBackground = true;
    bool _DrawGingivalLines = ChartAppearance.ShowGingivaLines;
    bool _DrawNumberCircles = true;
    Color _NumberColor = ChartAppearance.NumberColor;
    Color _CenterLineColor = Color.Black;

    public PaintOptions()
    {
    }

    public bool FillBackground
    {
      get { return _FillBackground; }
      set { _FillBackground = value; }
    }
    public bool DrawGingivalLines
    {
      get { return _DrawGingivalLines; }
      set { _DrawGingivalLines = value; }
    }
    public bool DrawNumberCircles
    {
      get { return _DrawNumberCircles; }
      set { _DrawNumberCircles = value; }
    }
    public Color NumberColor
    {
      get { return _NumberColor; }
      set { _NumberColor = value; }
    }
    public Color CenterLineColor
    {
      get { return _CenterLineColor; }
      set { _CenterLineColor = value; }
    }
  }
}

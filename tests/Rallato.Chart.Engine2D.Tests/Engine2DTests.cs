using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using Rallato.Chart.Engine2D;
using Rallato.Common.Mouth;
using Rallato.Common.Progress;
using Rallato.POAssist;
using Rallato.POAssist.Progress;
using Rallato.POAssist.Progress.Mouth;
using Rallato.Persist.Core;
using Rallato.Shared.Settings.Chart;
using Xunit;

namespace Rallato.Chart.Engine2D.Tests
{
    /// <summary>
    /// The 2D chart engine as its host (the chart, 243) uses it: a mouth filter, paint records from
    /// the practice database stand-in (db/setup.sh must have run), rendering to a bitmap.
    /// </summary>
    public class Engine2DTests
    {
        /// <summary>A chart control whose mouse and key handling the tests drive as the window would.</summary>
        private class Chart : Rallato2DTeethControl
        {
            public void Click(Point p, MouseButtons button)
            {
                OnMouseDown(new MouseEventArgs(button, 1, p.X, p.Y, 0));
                OnMouseUp(new MouseEventArgs(button, 1, p.X, p.Y, 0));
            }

            public Tooth2D Tooth(int position)
            {
                var teeth = (Tooth2D[])typeof(Rallato2DTeethControl).GetField("_ToothCollection", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(this);
                return teeth[position - 1];
            }

            /// <summary>Where a point in a tooth's own units lands on the control.</summary>
            public Point At(int position, float x, float y)
            {
                PointF[] pts = { new PointF(x, y) };
                Tooth(position).matrix.TransformPoints(pts);
                return Point.Round(pts[0]);
            }
        }

        private static byte[] Polygon(params int[] xy)
        {
            var ms = new MemoryStream();
            var w = new BinaryWriter(ms);
            w.Write((byte)1);
            w.Write((short)(xy.Length / 2));
            foreach (int v in xy)
                w.Write(v);
            return ms.ToArray();
        }

        /// <summary>Puts one paint record (PaintX) in place of any with the same key.</summary>
        private static void PaintRecord(int imageId, int category, int mask, byte[] data)
        {
            using (Connection con = Manager.GetNewConnection())
            {
                con.ExecuteSQLNonQuery("DELETE FROM admin.paintx WHERE toothimageid = ? AND paintcatetoryid = ? AND surfacesbitmask = ?",
                    new Rallato.Persist.Common.SPParamTuple("@image", imageId), new Rallato.Persist.Common.SPParamTuple("@category", category), new Rallato.Persist.Common.SPParamTuple("@mask", mask));
                con.ExecuteSQLNonQuery("INSERT INTO admin.paintx (toothimageid, paintcatetoryid, surfacesbitmask, cmdcount, paintxdata) VALUES (?, ?, ?, 1, decode(?, 'hex'))",
                    new Rallato.Persist.Common.SPParamTuple("@image", imageId), new Rallato.Persist.Common.SPParamTuple("@category", category), new Rallato.Persist.Common.SPParamTuple("@mask", mask), new Rallato.Persist.Common.SPParamTuple("@data", BitConverter.ToString(data).Replace("-", "")));
            }
        }

        private static Bitmap Render(Chart chart)
        {
            var bmp = new Bitmap(800, 400);
            chart.ToBitmap(bmp);
            return bmp;
        }

        private static bool Near(Color a, Color b)
        {
            return Math.Abs(a.R - b.R) < 8 && Math.Abs(a.G - b.G) < 8 && Math.Abs(a.B - b.B) < 8;
        }

        [Fact]
        public void PaintsTreatmentPlanSurfaceFromItsPaintRecordInTheThemeColour()
        {
            // Tooth 3 (image 5): the occlusal drawing is stored without class five, so the lookup
            // for occlusal + class five finds nothing and is retried without it.
            PaintRecord(5, (int)EPaint2DPaintTypeFlags.FilledSurface, (int)EPaint2DSurfMaskFlags.OcculsalMask, Polygon(-25, 20, 25, 20, 25, 120, -25, 120));
            using (Connection con = Manager.GetNewConnection())
                con.ExecuteSQLNonQuery("DELETE FROM admin.paintx WHERE toothimageid = 5 AND surfacesbitmask = ?",
                    new Rallato.Persist.Common.SPParamTuple("@mask", (int)(EPaint2DSurfMaskFlags.OcculsalMask | EPaint2DSurfMaskFlags.ClassFiveMask)));

            var mouth = new ChartMouthFilter();
            mouth[EToothPosition.Position3].PaintCodes = new[]
            {
                new PaintInformation { PaintType = EPaintType.PaintStainCold, ChartStatus = EChartStatus.TreatmentPlanB, Occulsal = true, Classfive = true }
            };
            using (var chart = new Chart { Size = new Size(800, 400), Mouth = mouth })
            {
                Point inside = chart.At(3, 0, 70);
                Assert.True(Near(ChartAppearance.TreatmentPlanColor, Render(chart).GetPixel(inside.X, inside.Y)));
                Assert.False(Near(ChartAppearance.TreatmentPlanColor, Render(chart).GetPixel(chart.At(3, 0, 200).X, chart.At(3, 0, 200).Y)));

                // A new theme colour repaints the plan in it.
                var theme = new XMLDisplayTheme { TreatmentPlanColor = Color.Lime };
                XMLDisplayTheme before = ChartAppearance.TheInstance.CurrentTheme;
                ChartAppearance.TheInstance.CurrentTheme = theme;
                try
                {
                    Assert.True(Near(Color.Lime, Render(chart).GetPixel(inside.X, inside.Y)));
                }
                finally
                {
                    ChartAppearance.TheInstance.CurrentTheme = before;
                }

                // The mouth changing (its tooth removed from the plan) repaints without it.
                mouth[EToothPosition.Position3].PaintCodes = new PaintInformation[0];
                mouth.OnInfoChanged(EInfoChangedReason.profile);
                Assert.False(Near(ChartAppearance.TreatmentPlanColor, Render(chart).GetPixel(inside.X, inside.Y)));
            }
        }

        [Fact]
        public void DrawsBridgeLinesBetweenRetainersAndPonticAndLettersForConditions()
        {
            foreach (int image in new[] { 10, 11, 12 })
                PaintRecord(image, (int)EPaint2DPaintTypeFlags.ShadedMask, 0, Polygon(-30, 0, 30, 0, 30, 100, -30, 100));
            var mouth = new ChartMouthFilter();
            foreach (int position in new[] { 19, 20, 21 })
            {
                DisplayTooth tooth = mouth[(EToothPosition)position];
                tooth.Pontic = position == 20;
                tooth.RetainerCrown = position != 20;
                tooth.PaintCodes = new[] { new PaintInformation { PaintType = tooth.Pontic ? EPaintType.PaintBridgePontic : EPaintType.PaintRetainerCrown, ChartStatus = EChartStatus.Completed } };
            }
            mouth[EToothPosition.Position8].PaintCodes = new[] { new PaintInformation { PaintType = EPaintType.PaintWatch, ChartStatus = EChartStatus.Condition } };

            using (var chart = new Chart { Mouth = mouth })
            {
                Bitmap bmp = Render(chart);
                Color completed = ChartAppearance.CompletedWorkColor;
                // The pontic links to both neighbours; the bridge lines run at y 140..170 beyond the crowns.
                foreach (int position in new[] { 19, 20, 21 })
                {
                    Point crown = chart.At(position, 0, 50);
                    Assert.True(Near(completed, bmp.GetPixel(crown.X, crown.Y)) || position != 20);
                    Point mesial = chart.At(position, -18, 150), distal = chart.At(position, 18, 150);
                    Assert.True(Near(completed, bmp.GetPixel(mesial.X, mesial.Y)) || Near(completed, bmp.GetPixel(distal.X, distal.Y)), "bridge line at " + position);
                }
                // Tooth 18 is not in the bridge.
                Point outside = chart.At(18, 0, 50);
                Assert.False(Near(completed, bmp.GetPixel(outside.X, outside.Y)));

                // The watch mark 'W' is written in the condition colour at y 280..320 of tooth 8.
                bool lettered = false;
                Point a = chart.At(8, -20, 280), b = chart.At(8, 20, 320);
                for (int x = Math.Min(a.X, b.X); x <= Math.Max(a.X, b.X); x++)
                    for (int y = Math.Min(a.Y, b.Y); y <= Math.Max(a.Y, b.Y); y++)
                        lettered |= Near(ChartAppearance.ConditionColor, bmp.GetPixel(x, y));
                Assert.True(lettered);
            }
        }

        [Fact]
        public void SelectsTeethByClickAndView()
        {
            using (var chart = new Chart { Size = new Size(800, 400) })
            {
                EToothPosition[] last = null;
                chart.SelectionChanged += selection => last = selection;

                Point tooth5 = chart.At(5, 0, 150);
                chart.Click(tooth5, MouseButtons.Left);
                Assert.Equal(new[] { (EToothPosition)5 }, last);
                chart.Click(tooth5, MouseButtons.Left);
                Assert.Empty(last);

                // Single selection: a second tooth is refused while one is selected.
                chart.SelectionType = ToothControlSelectionType.Single;
                chart.Click(tooth5, MouseButtons.Left);
                chart.Click(chart.At(6, 0, 150), MouseButtons.Left);
                Assert.Equal(new[] { (EToothPosition)5 }, chart.SelectedToothPositions);
                chart.SelectionType = ToothControlSelectionType.Multiple;

                // A right click names the tooth; a change of view clears the selection and hides the other arch.
                Rallato.Shared.ToothRightClickedEventArg right = null;
                chart.ToothRightClicked += e => right = e;
                chart.Click(chart.At(12, 0, 150), MouseButtons.Right);
                Assert.Equal((EToothPosition)12, right.ToothPosition);
                chart.ChartView = EChartViewFlavor.SingleUpperArch;
                Assert.Empty(chart.SelectedToothPositions);
                Assert.False(chart.Tooth(20).Visible);
                Assert.True(chart.Tooth(5).Visible);
            }
        }

        [Fact]
        public void LoadsExtraToothSetsFromTheirFileAndFallsBackOnAnUnreadableOne()
        {
            string folder = Rallato.Shared.Nondb.RegFuncs.GetPelneroExePath();
            string lightShaded = Path.Combine(folder, "Rallato.Chart.Engine2D.Set1.dat");
            string gray = Path.Combine(folder, "Rallato.Chart.Engine2D.Set2.dat");
            try
            {
                using (var writer = new ResourceWriter(lightShaded))
                    for (int i = 0; i < 52; i++)
                        writer.AddResource("Image" + i, new Bitmap(68, 293));
                File.WriteAllText(gray, "not a resource file");

                using (var chart = new Chart())
                {
                    Assert.Equal("Shaded", chart.Tooth(1).TeethSet.Name());
                    chart.SetTeethImageSet(EToothSets.LightShaded);
                    Assert.Equal("  ", chart.Tooth(1).TeethSet.Name());
                    chart.SetTeethImageSet(EToothSets.ShadeGray);
                    Assert.Equal("Shaded", chart.Tooth(1).TeethSet.Name());
                    chart.SetTeethImageSet(EToothSets.Outline);
                    Assert.Equal("Pelnero Classic", chart.Tooth(1).TeethSet.Name());

                    // The metafile for printing switches to the outline set; the bitmap for printing is on white.
                    chart.SetTeethImageSet(EToothSets.Shaded);
                    var bmp = new Bitmap(400, 200);
                    bmp.SetResolution(96, 96);
                    Assert.True(chart.PaintToBitmap(bmp));
                    Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(1, 1).ToArgb());
                }
            }
            finally
            {
                File.Delete(lightShaded);
                File.Delete(gray);
            }
        }

        [Fact]
        public void DrawsATranslucentSurfaceOnceOverTheTooth()
        {
            PaintRecord(5, (int)EPaint2DPaintTypeFlags.FilledSurface, (int)EPaint2DSurfMaskFlags.OcculsalMask, Polygon(-25, 20, 25, 20, 25, 120, -25, 120));
            Rallato.Shared.Nondb.RegFuncs.WriteAppSettings("Chart", "UseTransparentSolid", 1);
            var mouth = new ChartMouthFilter();
            try
            {
                using (var chart = new Chart { Size = new Size(800, 400), Mouth = mouth })
                {
                    Point inside = chart.At(3, 0, 70);
                    Color under = Render(chart).GetPixel(inside.X, inside.Y);
                    mouth[EToothPosition.Position3].PaintCodes = new[]
                    {
                        new PaintInformation { PaintType = EPaintType.PaintStainCold, ChartStatus = EChartStatus.TreatmentPlanB, Occulsal = true }
                    };
                    mouth.OnInfoChanged(EInfoChangedReason.profile);

                    // Solid fills are drawn at the default alpha of 50, blended once over the tooth.
                    Color plan = ChartAppearance.TreatmentPlanColor;
                    Func<int, int, int> once = (b, p) => b + (p - b) * 50 / 255;
                    Assert.True(Near(Color.FromArgb(once(under.R, plan.R), once(under.G, plan.G), once(under.B, plan.B)), Render(chart).GetPixel(inside.X, inside.Y)));
                }
            }
            finally
            {
                Rallato.Shared.Nondb.RegFuncs.WriteAppSettings("Chart", "UseTransparentSolid", 0);
            }
        }

        [Fact]
        public void KeepsTheChosenToothSetOnScreenAfterAMetafileForPrinting()
        {
            using (var chart = new Chart { Size = new Size(800, 400) })
            {
                chart.PaintToMetafile(new Size(400, 200)).Dispose();
                Assert.Equal("Shaded", chart.Tooth(1).TeethSet.Name());
            }
        }
    }
}

using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Ink;
using Rallato.Controls.Notation;
using Rallato.Persist.Core;
using Xunit;

/// <summary>
/// The notation overlay over a chart panel, as the chart window (243) opens it, under Xvfb; strokes go
/// to the practice database stand-in (db/setup.sh) under a patient of this test's own.
/// </summary>
public class NotationTests
{
    private static void Mouse(Control c, string what, Point p) =>
        typeof(Control).GetMethod("On" + what, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0) });

    private static void Drag(Control c, Point from, Point to)
    {
        Mouse(c, "MouseDown", from);
        for (int k = 1; k <= 40; k++)
            Mouse(c, "MouseMove", new Point(from.X + (to.X - from.X) * k / 40, from.Y + (to.Y - from.Y) * k / 40));
        Mouse(c, "MouseUp", to);
    }

    private static void Click(Notation n, string key) =>
        n.Controls.OfType<ToolStripPanel>().SelectMany(p => p.Controls.OfType<ToolStrip>()).SelectMany(s => s.Items.OfType<ToolStripDropDownItem>())
            .SelectMany(i => i.DropDownItems.Cast<ToolStripItem>()).Single(i => i.Name == key).PerformClick();

    private static Strokes Ink(Notation n) =>
        ((InkOverlay)typeof(Notation).GetProperty("RallatoInkOverlay", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(n)).Ink.Strokes;

    [Fact]
    public void InkDrawnErasedAndSavedIsLoadedForThePatient()
    {
        int patient = new Random().Next(900000000, int.MaxValue);
        using (var form = new Form { Width = 400, Height = 600 })
        {
            var chart = new Panel { Dock = DockStyle.Fill };
            form.Controls.Add(chart);
            form.Show();
            var n = new Notation(form, chart, 368f / 246f, patient, true);   // no notation yet: empty ink
            Assert.Equal(0, Ink(n).Count);

            Control input = n.NotationInputControl;
            Drag(input, new Point(20, 40), new Point(300, 60));
            Click(n, "highlighterMenuOption2");
            Drag(input, new Point(20, 300), new Point(300, 300));
            Assert.Equal(new[] { Color.Red.ToArgb(), Color.Yellow.ToArgb() }, Enumerable.Range(0, 2).Select(i => Ink(n)[i].DrawingAttributes.Color.ToArgb()));
            Assert.Equal(120, Ink(n)[1].DrawingAttributes.Transparency);

            Click(n, "eraserOption4");                                     // stroke eraser over the highlight
            Drag(input, new Point(150, 290), new Point(150, 310));
            Assert.Equal(1, Ink(n).Count);
            n.SaveStrokes(patient);
            n.Close();

            var reopened = new Notation(form, chart, 368f / 246f, patient, true);
            Assert.Equal(Color.Red.ToArgb(), Assert.Single(Ink(reopened).Cast<Stroke>()).DrawingAttributes.Color.ToArgb());
            reopened.Close();
        }
        using (var con = Manager.GetNewConnection())
            con.ExecuteSQLNonQuery("DELETE FROM admin.notation WHERE entityid = ?", new Rallato.Persist.Common.SPParamTuple("@id", patient));
    }
}

using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DradaVia.GuruG3;
using Viewer = DradaVia.GuruG3.GuruG3;
using Xunit;

namespace DradaVia.Tests
{
    /// <summary>GuruG3 in a window, as its hosts (187, 243) place it; the user's mouse is played into its markup panel.</summary>
    public class GuruG3Tests : IDisposable
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        private readonly Form form = new Form { Width = 760, Height = 740 };
        private readonly Viewer guru = new Viewer { Dock = DockStyle.Fill };

        public GuruG3Tests()
        {
            form.Controls.Add(guru);
            form.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            form.Dispose();
        }

        private object Field(object o, string name) { return o.GetType().GetField(name, Any).GetValue(o); }

        private void Mouse(Control c, string method, int x, int y)
        {
            c.GetType().GetMethod(method, Any, null, new[] { typeof(MouseEventArgs) }, null)
                .Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        private void Click(string button)
        {
            Control c = (Control)Field(guru, button);
            c.GetType().GetMethod("OnClick", Any).Invoke(c, new object[] { EventArgs.Empty });
        }

        [Fact]
        public void MarkupOnAnImageIsSavedAsAnAnnotatedSnapshot()
        {
            Bitmap xray = new Bitmap(800, 600);
            using (Graphics g = Graphics.FromImage(xray))
                g.Clear(Color.Gray);
            ThumbnailRecord saved = null;
            guru.SnapshotSaved += (s, e) => saved = e.Thumbnail;

            guru.DisplayImage(xray, "Tooth 3");
            Control video = (Control)Field(guru, "videoPanel");
            Mouse(video, "OnMouseDown", 100, 100);
            for (int x = 110; x <= 300; x += 10)
                Mouse(video, "OnMouseMove", x, 100);
            Mouse(video, "OnMouseUp", 300, 100);
            Click("snapshotButton");

            Assert.NotNull(saved);
            Assert.Equal("Tooth 3", saved.Caption);
            Bitmap shot = (Bitmap)saved.Image;
            Assert.Equal(xray.Size, shot.Size);
            // The blue pen's stroke is in the snapshot; the rest of the frame is the image.
            Assert.True(Enumerable.Range(0, shot.Height).Any(y => shot.GetPixel(shot.Width / 3, y).B > 200 && shot.GetPixel(shot.Width / 3, y).R < 100));
            Assert.Equal(Color.Gray.ToArgb(), shot.GetPixel(5, shot.Height - 5).ToArgb());
            Assert.Equal(new[] { "Tooth 3" }, guru.GetAllThumbnails().Select(t => t.Caption));
        }

        [Fact]
        public void EraserAndCrossKeepThePenWidthOnAWideFrame()
        {
            guru.DisplayImage(new Bitmap(800, 600), "Tooth 4");
            Control video = (Control)Field(guru, "videoPanel");
            PropertyInfo pen = video.GetType().GetProperty("CurrentPen"), erasing = video.GetType().GetProperty("Erasing"), mode = video.GetType().GetProperty("Mode");
            float width = ((Pen)pen.GetValue(video)).Width;
            erasing.SetValue(video, true);
            erasing.SetValue(video, false);
            Assert.Equal(width, ((Pen)pen.GetValue(video)).Width);

            // The cross is committed at the width it had when the mouse was released.
            mode.SetValue(video, Enum.Parse(mode.PropertyType, "Cross"));
            Mouse(video, "OnMouseDown", 100, 100);
            Mouse(video, "OnMouseMove", 130, 140);
            float released = ((Pen)Field(video, "currentPen")).Width;
            Mouse(video, "OnMouseUp", 130, 140);
            Assert.Equal(released, ((System.Collections.Generic.List<Pen>)Field(video, "penList")).Last().Width, 2);
        }

        [Fact]
        public void MovieWithoutARendererIsReportedAndNotMarkedUp()
        {
            string movie = Path.Combine(Path.GetTempPath(), "guru-" + Guid.NewGuid().ToString("N") + ".avi");
            File.WriteAllBytes(movie, new byte[] { 82, 73, 70, 70, 0, 0, 0, 0, 65, 86, 73, 32 });
            try
            {
                guru.DisplayMovie(movie, "Education");
                Control presenter = (Control)Field(guru, "contentPresenter");
                Assert.Equal("Could not load file: " + movie, presenter.Controls[0].Text);
                Assert.False((bool)Field(Field(guru, "videoPanel"), "sketchingAllowed"));
            }
            finally
            {
                File.Delete(movie);
            }
        }

        [Fact]
        public void DisplayRejectsNoImageAndAZeroAspect()
        {
            Assert.Throws<ArgumentNullException>(() => guru.DisplayImage(null, "x"));
            Assert.Throws<ArgumentOutOfRangeException>(() => guru.DisplayControl(new Label(), "x", 0f));
            Assert.Null(guru.GetAllThumbnails());
        }
    }
}

// Stand-in for the eSign3 COM signature capture component and its pad (neither can be had here): no pad is attached until a caller sets Pad.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace eSign3
{
    public enum ButtonStyle { SignSaveCancelButtons }

    public enum ButtonPressed { CancelButtonPressed, SaveButtonPressed }

    public enum FILETYPE { BitmapBlk }

    public interface IesCapture
    {
        string SignDlgCaption { get; set; }
        bool ShowSignerName { get; set; }
        bool EnableAntiAliasing { get; set; }
        int SignThickness { get; set; }
        object ConnectedDevice { get; }
        int IsSigned { get; }
        ButtonPressed StartSign(ButtonStyle buttonStyle, int option);
        void GetSignData();
        Array GetImageBytes(int width, int height, FILETYPE fileType, int option1, int option2);
    }

    [ComVisible(true), ProgId("eSign3.esCapture")]
    public class esCaptureClass : IesCapture
    {
        /// <summary>
        /// The attached pad: the strokes its signer draws, in pad coordinates. Null means no pad,
        /// so signing ends as cancelled; an empty array is a save without signing.
        /// </summary>
        public static Point[][] Pad;

        private Point[][] strokes;

        public string SignDlgCaption { get; set; }
        public bool ShowSignerName { get; set; }
        public bool EnableAntiAliasing { get; set; }
        public int SignThickness { get; set; } = 1;

        public object ConnectedDevice => Pad == null ? null : "Signature pad stand-in";

        public int IsSigned => strokes != null && strokes.Any(s => s.Length > 0) ? 1 : 0;

        public ButtonPressed StartSign(ButtonStyle buttonStyle, int option) =>
            Pad == null ? ButtonPressed.CancelButtonPressed : ButtonPressed.SaveButtonPressed;

        public void GetSignData() => strokes = Pad;

        /// <summary>
        /// Draws the captured strokes black on white, scaled to fit width by height, as BMP bytes.
        /// </summary>
        public Array GetImageBytes(int width, int height, FILETYPE fileType, int option1, int option2)
        {
            var points = strokes.SelectMany(s => s).ToArray();
            float scale = Math.Min((float)width / Math.Max(1, points.Max(p => p.X) + 1), (float)height / Math.Max(1, points.Max(p => p.Y) + 1));
            using (var bitmap = new Bitmap(width, height, PixelFormat.Format24bppRgb))
            using (var g = Graphics.FromImage(bitmap))
            using (var pen = new Pen(Color.Black, SignThickness))
            using (var stream = new MemoryStream())
            {
                g.Clear(Color.White);
                g.SmoothingMode = EnableAntiAliasing ? SmoothingMode.AntiAlias : SmoothingMode.None;
                g.ScaleTransform(scale, scale);
                foreach (var stroke in strokes.Where(s => s.Length > 1))
                    g.DrawLines(pen, stroke);
                bitmap.Save(stream, ImageFormat.Bmp);
                return stream.ToArray();
            }
        }
    }
}

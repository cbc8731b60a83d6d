// Stand-in for the Schick CDR image processing COM library: inversion, rotations and flips change the stand-in image; the enhancement filters are the imaging engine's own and leave it as it is.
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using CDRDATALib;

namespace CDRImageProcessLib
{
    [StructLayout(LayoutKind.Sequential)]
    public struct REVEALER_PARAMS
    {
        public int Strength;
        public int Radius;
    }

    public interface ICDRImageProcessor
    {
        bool IsProcessusMaximusAvailable(ICDRImage image);
        bool ProcessusMaximus(ICDRImage image, out object viewset, ref string settingsXml);
        void Invert(ICDRImage image); void Sharpen(ICDRImage image); void SpotRemover(ICDRImage image); void Equalize(ICDRImage image);
        void Emboss(ICDRImage image); void MaxContrast(ICDRImage image); void Revealer(ICDRImage image, REVEALER_PARAMS parameters);
        void Rotate90(ICDRImage image); void Rotate180(ICDRImage image); void Rotate270(ICDRImage image);
        void FlipLeftRight(ICDRImage image); void FlipUpDown(ICDRImage image);
    }

    public class CDRImageProcessorClass : ICDRImageProcessor
    {
        public bool IsProcessusMaximusAvailable(ICDRImage image) => false;
        public bool ProcessusMaximus(ICDRImage image, out object viewset, ref string settingsXml) { viewset = null; return false; }
        public void Sharpen(ICDRImage image) { }
        public void SpotRemover(ICDRImage image) { }
        public void Equalize(ICDRImage image) { }
        public void Emboss(ICDRImage image) { }
        public void MaxContrast(ICDRImage image) { }
        public void Revealer(ICDRImage image, REVEALER_PARAMS parameters) { }
        public void Rotate90(ICDRImage image) => Flip(image, RotateFlipType.Rotate90FlipNone);
        public void Rotate180(ICDRImage image) => Flip(image, RotateFlipType.Rotate180FlipNone);
        public void Rotate270(ICDRImage image) => Flip(image, RotateFlipType.Rotate270FlipNone);
        public void FlipLeftRight(ICDRImage image) => Flip(image, RotateFlipType.RotateNoneFlipX);
        public void FlipUpDown(ICDRImage image) => Flip(image, RotateFlipType.RotateNoneFlipY);

        public void Invert(ICDRImage image) => ((CDRDATALib.Image) image).Apply(bitmap =>
        {
            var inverted = new Bitmap(bitmap.Width, bitmap.Height);
            using (var graphics = Graphics.FromImage(inverted))
            using (var attributes = new ImageAttributes())
            {
                attributes.SetColorMatrix(new ColorMatrix(new[] { new float[] { -1, 0, 0, 0, 0 }, new float[] { 0, -1, 0, 0, 0 }, new float[] { 0, 0, -1, 0, 0 }, new float[] { 0, 0, 0, 1, 0 }, new float[] { 1, 1, 1, 0, 1 } }));
                graphics.DrawImage(bitmap, new Rectangle(0, 0, bitmap.Width, bitmap.Height), 0, 0, bitmap.Width, bitmap.Height, GraphicsUnit.Pixel, attributes);
            }
            return inverted;
        });

        private static void Flip(ICDRImage image, RotateFlipType type) => ((CDRDATALib.Image) image).Apply(bitmap => { bitmap.RotateFlip(type); return bitmap; });
    }
}

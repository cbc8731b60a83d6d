using System.Drawing.Imaging;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

public static class BitmapExtensions
{
    /// <summary>
    /// Extension method to set Opacity on an Image class
    /// </summary>
    /// <param name="image">image object calling extension method</param>
    /// <param name="opacity">opacity value; valid values are 0-1</param>
    /// <returns>semi-transparent image</returns>
    public static Image SetOpacity(this Image image, float opacity)
    {
        // Create color matrix and configure
        // semi-transparent alpha value
        ColorMatrix matrix = new ColorMatrix();
        // Matrix33 scales each pixel's alpha, so an opacity of 0.5 turns an opaque pixel into a
        // half transparent one. Colour channels are left as they are.
        matrix.Matrix33 = opacity;

        // Create image attributes
        ImageAttributes attributes = new ImageAttributes();
        attributes.SetColorMatrix(
           matrix,
           ColorMatrixFlag.Default,
           ColorAdjustType.Bitmap);

        // The result is a new bitmap the size of the source, which the caller must dispose. The
        // source image is not changed.
        Bitmap bmp = new Bitmap(image.Width, image.Height);
        using (Graphics graphics = Graphics.FromImage(bmp))
        {
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            graphics.DrawImage(
               image,
               new Rectangle(0, 0, image.Width, image.Height),
               0, 0, image.Width, image.Height,
               GraphicsUnit.Pixel, attributes);
        }
        return bmp;     
    }
}

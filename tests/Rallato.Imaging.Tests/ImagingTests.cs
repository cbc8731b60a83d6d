using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using Microsoft.Ink;
using Rallato.Imaging;
using Xunit;

public class ImagingTests : IDisposable
{
    private readonly string _dir = Path.Combine(Path.GetTempPath(), "imaging-" + Guid.NewGuid().ToString("N"));

    public ImagingTests() { Directory.CreateDirectory(_dir); }

    public void Dispose() { Directory.Delete(_dir, true); }

    private string SavePng(string name, int width, int height, Color color)
    {
        string path = Path.Combine(_dir, name);
        using (var bmp = new Bitmap(width, height, PixelFormat.Format24bppRgb))
        {
            using (Graphics g = Graphics.FromImage(bmp))
                g.Clear(color);
            bmp.Save(path, ImageFormat.Png);
        }
        return path;
    }

    [Fact]
    public void ResaveAsJPegShrinksToTheMaximumSizeAndKeepsTheAspect()
    {
        string source = SavePng("big.png", 600, 400, Color.SteelBlue);
        string target = Path.Combine(_dir, "small.jpg");

        Assert.True(ImageExporter.ResaveAsJPeg(source, target, 80L, 300));

        using (Image saved = Image.FromFile(target))
        {
            Assert.Equal(ImageFormat.Jpeg.Guid, saved.RawFormat.Guid);
            Assert.Equal(300, saved.Width);
            Assert.Equal(200, saved.Height);
        }
        Assert.False(ImageExporter.ResaveAsJPeg(Path.Combine(_dir, "none.png"), target, 80L, 300));
    }

    [Fact]
    public void LoadingLeavesTheFileFreeAndThumbnailsFitTheLongerSide()
    {
        string path = SavePng("wide.png", 400, 200, Color.Red);

        Image loaded = ImageImporter.SafeLoadImage(path);
        File.Delete(path);   // not held open by the loaded image
        Assert.Equal(new Size(400, 200), loaded.Size);

        Image thumb = ImageImporter.GetThumbnail(loaded, 50);
        Assert.Equal(new Size(50, 25), thumb.Size);
        Assert.Null(ImageImporter.GetThumbnailFromFile(path, 50));

        Image display = ImageImporter.SafeLoadDisplayImage(SavePng("huge.png", 500, 250, Color.Red), 100);
        Assert.Equal(100, display.Width);
        Assert.Null(ImageImporter.SafeLoadDisplayImage(path));
    }

    [Fact]
    public void UnpackingAMissingTiffGivesNothingInA64BitProcess()
    {
        Assert.True(ImageImporter.IsTIFFile("scan.TIF"));
        Assert.False(ImageImporter.IsTIFFile("scan.png"));
        if (Environment.Is64BitProcess)
            Assert.Null(ImageImporter.UnpackTiffPages(Path.Combine(_dir, "none.tif")));
    }

    [Fact]
    public void FiltersWorkOnACopy()
    {
        using (var source = new Bitmap(40, 20, PixelFormat.Format24bppRgb))
        {
            using (Graphics g = Graphics.FromImage(source))
                g.Clear(Color.FromArgb(255, 0, 0));

            var grey = (Bitmap)ImageFilters.GreyScale(source);
            Color c = grey.GetPixel(5, 5);
            Assert.True(Math.Abs(c.R - 85) <= 1 && c.R == c.G && c.G == c.B);
            Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), source.GetPixel(5, 5).ToArgb());

            Assert.Equal(new Size(20, 40), ImageFilters.RotateFlip(source, RotateFlipType.Rotate90FlipNone).Size);
            Assert.Equal(new Size(10, 5), ImageFilters.CropImage(source, new Rectangle(2, 2, 10, 5)).Size);
            Assert.Equal(source.Size, ImageFilters.CropImage(source, Rectangle.Empty).Size);
        }
    }

    [Fact]
    public void SavingReplacesAnOlderFileAndReportsAFailedSave()
    {
        string target = SavePng("old.png", 600, 400, Color.SteelBlue);
        string fresh = Path.Combine(_dir, "fresh.png");
        using (Image small = ImageImporter.SafeLoadImage(SavePng("small.png", 20, 10, Color.Red)))
        {
            ImageExporter.SaveToFile(target, small, small.RawFormat, 100);
            ImageExporter.SaveToFile(fresh, small, ImageFormat.Png, 100);
            Assert.Equal(new FileInfo(fresh).Length, new FileInfo(target).Length);

            Assert.Throws<IOException>(() => ImageExporter.SaveToFile(Path.Combine(_dir, "none", "x.jpg"), small, ImageFormat.Jpeg, 80));
        }
    }

    [Fact]
    public void ColourFiltersWorkAtFullStrengthAndOnPaletteImages()
    {
        string gif = Path.Combine(_dir, "red.gif");
        using (var source = new Bitmap(40, 20, PixelFormat.Format24bppRgb))
        {
            using (Graphics g = Graphics.FromImage(source))
                g.Clear(Color.FromArgb(255, 0, 0));
            source.Save(gif, ImageFormat.Gif);

            Color flat = ((Bitmap)ImageFilters.AdjustColorValues(source, EAdjustColorValue.Desaturate, 1.0f)).GetPixel(5, 5);
            Assert.True(flat.R == flat.G && flat.G == flat.B && flat.R < 200);
        }
        using (Image palette = ImageImporter.SafeLoadImage(gif))
        {
            Assert.Equal(PixelFormat.Format8bppIndexed, palette.PixelFormat);
            Color grey = ((Bitmap)ImageFilters.GreyScale(palette)).GetPixel(5, 5);
            Assert.True(grey.R == grey.G && grey.G == grey.B && grey.R < 200);
        }
    }

    [Fact]
    public void DespeckleReplacesALonePixelWithItsNeighbours()
    {
        using (var source = new Bitmap(9, 9, PixelFormat.Format24bppRgb))
        {
            using (Graphics g = Graphics.FromImage(source))
                g.Clear(Color.White);
            source.SetPixel(4, 4, Color.Black);

            var result = (Bitmap)ImageFilters.Despeckel(source, null);

            Assert.Equal(Color.White.ToArgb(), result.GetPixel(4, 4).ToArgb());
        }
    }

    [Fact]
    public void InkIsDrawnOverACopyOfTheImage()
    {
        var ink = new Ink();
        // A stroke along y = 1000 HIMETRIC from x = 0 to 2540 (one inch).
        ink.Load(Encoding.UTF8.GetBytes("0,1000 1270,1000 2540,1000\n"));
        using (var background = new Bitmap(200, 100, PixelFormat.Format24bppRgb))
        {
            using (Graphics g = Graphics.FromImage(background))
                g.Clear(Color.White);
            background.SetResolution(96, 96);

            var overlaid = (Bitmap)new RallatoInk(ink, background).GetOverlaidImage(false);

            int y = (int)Math.Round(1000 * 96 / 2540.0);
            Assert.True(overlaid.GetPixel(48, y).GetBrightness() < 0.5f);
            Assert.Equal(Color.White.ToArgb(), overlaid.GetPixel(48, 80).ToArgb());
            Assert.Equal(Color.White.ToArgb(), background.GetPixel(48, y).ToArgb());
            Assert.NotEmpty(new RallatoInk(ink, background).GetOverlayImageBytes(false));
            Assert.Null(new RallatoInk(null, background).GetOverlaidImage(false));
        }
    }
}

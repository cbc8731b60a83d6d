using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Xunit;

/// <summary>Runs Document.LIR.exe as its callers do: one file to shrink, or /tiff file folder.</summary>
public class DocumentLIRTests : IDisposable
{
    private readonly string _dir = Path.Combine(Path.GetTempPath(), "lir-" + Guid.NewGuid().ToString("N"));

    public DocumentLIRTests() { Directory.CreateDirectory(_dir); }

    public void Dispose() { Directory.Delete(_dir, true); }

    private static int Run(string args, string input = "")
    {
        string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Document.LIR.exe");
        var start = new ProcessStartInfo("mono", "\"" + exe + "\" " + args)
        {
            UseShellExecute = false,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        using (Process p = Process.Start(start))
        {
            p.StandardInput.Write(input);
            p.StandardInput.Close();
            p.StandardOutput.ReadToEnd();
            Assert.True(p.WaitForExit(60000));
            return p.ExitCode;
        }
    }

    [Fact]
    public void ABigImageIsResavedInItsPlaceAsASmallerJpeg()
    {
        string path = Path.Combine(_dir, "scan.png");
        using (var bmp = new Bitmap(5200, 2600, PixelFormat.Format24bppRgb))
            bmp.Save(path, ImageFormat.Png);

        Assert.Equal(1, Run("\"" + path + "\""));

        using (Image saved = Image.FromFile(path))
        {
            Assert.Equal(ImageFormat.Jpeg.Guid, saved.RawFormat.Guid);
            Assert.Equal(new Size(5000, 2500), saved.Size);
        }
        Assert.Single(Directory.GetFiles(_dir));
    }

    [Fact]
    public void AFileThatIsNoImageIsPutBackAndFails()
    {
        string path = Path.Combine(_dir, "note.png");
        File.WriteAllText(path, "not an image");

        Assert.Equal(255, Run("\"" + path + "\"", "\n"));   // -1

        Assert.Equal("not an image", File.ReadAllText(path));
        Assert.Equal(0, Run("\"" + Path.Combine(_dir, "none.png") + "\""));
        Assert.Equal(255, Run("/tiff \"" + Path.Combine(_dir, "none.tif") + "\" \"" + _dir + "\""));
    }
}

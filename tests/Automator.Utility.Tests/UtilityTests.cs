using System;
using System.Configuration;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Windows.Forms;
using Automator.Utility;
using Xunit;
using UtilityMessageBox = Automator.Utility.MessageBox;

public class UtilityTests
{
    static Bitmap Gray(int size, byte value)
    {
        var bitmap = BitmapUtility.Create8BppIndexedGrayBitmap(new Bitmap(size, size, PixelFormat.Format24bppRgb));
        var data = bitmap.LockBits(new Rectangle(0, 0, size, size), ImageLockMode.WriteOnly, bitmap.PixelFormat);
        for (var y = 0; y < size; y++)
            for (var x = 0; x < size; x++)
                Marshal.WriteByte(data.Scan0, y * data.Stride + x, value);
        bitmap.UnlockBits(data);
        return bitmap;
    }

    [Fact]
    public void ThumbnailKeepsAspectAndConvertsToGray()
    {
        var source = new Bitmap(800, 600, PixelFormat.Format24bppRgb);
        var size = BitmapUtility.CalculateThumbnailSize(source.Size, new Size(100, 100));
        var thumb = BitmapUtility.CreateThumbnail(source, size, true);
        Assert.Equal(new Size(100, 75), thumb.Size);
        Assert.True(BitmapUtility.IsImage8BppIndexedGray(thumb));
        using (var stream = new MemoryStream())
        {
            source.Save(stream, ImageFormat.Png);
            Assert.Equal(source.Size, BitmapUtility.LoadBitmapFromBytes(stream.ToArray()).Size);
        }
        Assert.Throws<Exception>(() => BitmapUtility.IsImageGray(new Bitmap(4, 4, PixelFormat.Format1bppIndexed)));
    }

    [Fact]
    public void DibIsFlippedTopDown()
    {
        var dib = Marshal.AllocHGlobal(40 + 8);
        Marshal.StructureToPtr(new BitmapInfoHeader { Size = 40, Width = 1, Height = 2, Planes = 1, BitCount = 24 }, dib, false);
        Marshal.Copy(new byte[] { 255, 0, 0, 0, 0, 0, 0, 0 }, 0, dib + 40, 8);
        var bitmap = BitmapInfoHeader.DibToBmp(dib);
        Marshal.FreeHGlobal(dib);
        Assert.Equal(Color.FromArgb(0, 0, 255).ToArgb(), bitmap.GetPixel(0, 1).ToArgb());
    }

    [Fact]
    public void FiltersChangePixels()
    {
        var bitmap = Gray(9, 100);
        Imaging.Invert(bitmap);
        Assert.Equal(155, bitmap.GetPixel(0, 0).R);
        Imaging.GammaContrast(bitmap, Imaging.NeutralGamma, Imaging.MinContrast);
        Assert.Equal(128, bitmap.GetPixel(4, 4).R);
        Assert.Throws<ArgumentException>(() => Imaging.Gamma(bitmap, 9));

        var speck = Gray(9, 100);
        var data = speck.LockBits(new Rectangle(0, 0, 9, 9), ImageLockMode.WriteOnly, speck.PixelFormat);
        Marshal.WriteByte(data.Scan0, 4 * data.Stride + 4, 250);
        speck.UnlockBits(data);
        Imaging.Median(speck, 3);
        Assert.Equal(100, speck.GetPixel(4, 4).R);
        Imaging.UnsharpMask(speck, 3, 10);
        Assert.Equal(100, speck.GetPixel(4, 4).R);
    }

    class Settings
    {
        [SettingSection("Test"), UserScopedSetting, DefaultSettingValue("5")] public int Timeout { get; set; }
        [DefaultSettingValue("1")] public int NoSection { get; set; }
    }

    [Fact]
    public void SettingIsWrittenAndReadBack()
    {
        var file = Guid.NewGuid() + ".ini";
        Assert.Equal(5, IniSettingsUtility.ReadPropertyValue(typeof(Settings), file, "Timeout"));
        IniSettingsUtility.WritePropertyValue(typeof(Settings), file, "Timeout", 12);
        Assert.Equal(12, IniSettingsUtility.ReadPropertyValue(typeof(Settings), file, "Timeout"));
        Assert.Equal(new[] { "Timeout" }, Kernel32.GetKeys("Test", Path.Combine(IniSettingsUtility.UserAppDataPath, file)));
        File.Delete(Path.Combine(IniSettingsUtility.UserAppDataPath, file));
        Assert.Throws<Exception>(() => IniSettingsUtility.ReadPropertyValue(typeof(Settings), file, "NoSection"));
    }

    [Fact]
    public void ProtectedStringRoundTrips()
    {
        var protectedString = IniSettingsUtility.ProtectString("secret", DataProtectionScope.CurrentUser);
        Assert.NotEqual("secret", protectedString);
        Assert.Equal("secret", IniSettingsUtility.UnprotectString(protectedString, DataProtectionScope.CurrentUser));
        Assert.Equal(string.Empty, IniSettingsUtility.UnprotectString("not base64!", DataProtectionScope.CurrentUser));
    }

    [Fact]
    public void ToothNumbersConvert()
    {
        Assert.Equal(55, ToothUtility.UniversalToFdi(4, false));
        Assert.Equal(9, ToothUtility.FdiToUniversal(21));
        Assert.Equal("A, 8, 9", ToothUtility.GetStringForTeeth(new[] { 21, 11, 55 }, false));
        Assert.Equal(new[] { 11, 21 }, ToothUtility.GetTeethFromString("11, x, 99, 21"));
        Assert.Equal(new[] { 55, 15 }, ToothUtility.DuplicateFdiTeeth(new[] { 55 }));
        Assert.Throws<ArgumentOutOfRangeException>(() => ToothUtility.FdiToUniversal(99));
        Assert.Throws<ArgumentOutOfRangeException>(() => ToothUtility.UsaToFdi("Z"));
    }

    [Fact]
    public void MessageBoxShowsOneNoticeAtATime()
    {
        UtilityMessageBox.Show("first", "Test", null);
        UtilityMessageBox.Show("second", "Test", null);
        Assert.True(UtilityMessageBox.IsShown);
        Assert.Single(Application.OpenForms);
        Application.OpenForms[0].Close();
        Assert.False(UtilityMessageBox.IsShown);
    }
}

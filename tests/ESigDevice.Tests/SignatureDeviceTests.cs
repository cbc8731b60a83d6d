using System.Drawing;
using System.Drawing.Imaging;
using eSign3;
using ESigDevice;
using PMTS.PMTSTo3rdParty.Interfaces.Signature;
using Xunit;

public class SignatureDeviceTests
{
    [Fact]
    public void SignatureComesBackBlackOnWhite()
    {
        IESignatureDevice device = new SignatureDevice();
        esCaptureClass.Pad = null;
        Assert.False(device.Connected);
        Assert.Null(device.GetSignature());
        esCaptureClass.Pad = new Point[0][];
        Assert.Null(device.GetSignature());

        esCaptureClass.Pad = new[] { new[] { new Point(0, 50), new Point(249, 50) } };
        var result = device.GetSignature();
        var bitmap = (Bitmap)result.Signature;
        Assert.Equal(ESignReturnObjectType.Bitmap, result.ReturnType);
        Assert.Equal(new Size(250, 100), result.Size);
        Assert.Equal(PixelFormat.Format1bppIndexed, bitmap.PixelFormat);
        Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(5, 5).ToArgb());
        Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel(125, 50).ToArgb());
    }
}

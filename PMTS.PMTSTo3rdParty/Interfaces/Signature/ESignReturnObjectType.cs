namespace PMTS.PMTSTo3rdParty.Interfaces.Signature
{
    public enum ESignReturnObjectType
    {
        /// <summary>Signature is a System.Drawing.Bitmap.</summary>
        Bitmap,

        /// <summary>The same as Bitmap, under the name that signature readers use.</summary>
        SignatureImage = Bitmap,

        /// <summary>Signature is a Bitmap decoded from the image stream a terminal sent.</summary>
        BitmapStream,

        /// <summary>Signature is the raw HSI link stream, as a byte array.</summary>
        HSILinkStream
    }
}

namespace Rallato.Document.CommonUtils.CaptureDevices
{
    /// <summary>The quick scan presets, in the order of the form's list (the index is cast to this).</summary>
    internal enum EQuickScanTemplate
    {
        BlackAndWhiteText,
        TextWithImage,
        Image,
        GSImage,
        HRGSImage
    }
}

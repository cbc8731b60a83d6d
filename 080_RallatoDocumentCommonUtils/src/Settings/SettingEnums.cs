using System.Drawing.Imaging;

namespace Rallato.Document.CommonUtils.Settings
{
    /// <summary>The Document Center setting that changed (sent with DCSettingsManager.DCSettingsChangedEvent).</summary>
    public enum EDCSettingChangedItem
    {
        DisplayColorChanged,
        DisplaySortOrderChanged,
        DisplayZoomChanged,
        TreeState
    }

    /// <summary>How an image is fitted in the preview.</summary>
    public enum EZoomPreviewType
    {
        None,
        WholeDocument,
        DocumentWidth,
        DocumentHeight,
        Percent
    }

    /// <summary>Image file format used when documents are exported.</summary>
    public enum EImageExportFormat
    {
        Invalid = -1,
        Jpeg,
        Bmp,
        Png
    }

    public static class EImageExportFormatExtensions
    {
        /// <summary>The System.Drawing format that writes this export format.</summary>
        public static ImageFormat GetImageFormat(this EImageExportFormat format)
        {
            switch (format)
            {
                case EImageExportFormat.Bmp: return ImageFormat.Bmp;
                case EImageExportFormat.Png: return ImageFormat.Png;
                default: return ImageFormat.Jpeg;
            }
        }
    }
}

namespace Rallato.Document.CommonUtils.Settings
{
    /// <summary>The state the Document Center tree opens in (chosen by index in the preferences form).</summary>
    public enum ETreeState
    {
        Open,
        Close
    }
}

namespace Rallato.Document.CommonUtils.Settings
{
    /// <summary>The file extension an image export format writes.</summary>
    public static class ImageExportFormatExtensionHelper
    {
        public static string GetFileExtension(EImageExportFormat format)
        {
            switch (format)
            {
                case EImageExportFormat.Bmp:
                    return ".bmp";
                case EImageExportFormat.Png:
                    return ".png";
                default:
                    return ".jpg";
            }
        }
    }
}

using System.Drawing;

namespace Automator.Connector
{
    public class AssetDiagnostic
    {
        public string Guid;
        /// <summary>
        /// Callers should not assume a fixed pixel format for either bitmap.
        /// </summary>
        public Bitmap DiagnosticImage;          // May be in ARGB format
        public Bitmap AIDiagnosticImage;        // May be in 32-bit float, single channel format
        /// <summary>
        /// Raw diagnostic payload, read according to the asset's DiagnosticFormat.
        /// </summary>
        public byte[] DiagnosticData;
    }
}

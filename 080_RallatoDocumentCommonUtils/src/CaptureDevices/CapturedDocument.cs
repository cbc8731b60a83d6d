using Rallato.Common.Documents;

namespace Rallato.Document.CommonUtils.CaptureDevices
{
    /// <summary>
    /// Holds a document returned by a capture device: its data, the document format,
    /// and whether the data is the object itself or a path to a file.
    /// </summary>
    public class CapturedDocument
    {
        public CapturedDocument(object data, EDocumentFormat eDocFormat, ECapturedObjectDataFormat eDataFormat )
        {
            this.Data = data;
            this.EDocumentFormat = eDocFormat;
            this.ECapturedDataFormat = eDataFormat;
        }
        public object Data { get; set; }

        public ECapturedObjectDataFormat ECapturedDataFormat { get; set; }

        public EDocumentFormat EDocumentFormat { get; set; }
    }
}

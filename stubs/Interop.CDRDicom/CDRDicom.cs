// Stand-in for the CDR DICOM application's automation server: no window is shown; the exam document exports the stand-in images as BMP files.
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using CDRDATALib;

namespace CDRDicom
{
    public delegate void ApplicationEvents_OnQuitEventHandler();

    [ProgId("CDRDicom.Application")]
    public class Application
    {
        public event ApplicationEvents_OnQuitEventHandler OnQuit;
        public ExamDocument ExamDocument { get; } = new ExamDocument();
        public object CreateDataQuery() => new CDRDataFactoryClass().CreateDataQuery();
    }

    public class ExamDocument
    {
        public object Patient { get; } = new CDRDataFactoryClass().CreatePatient();
        public bool Visible { get; set; }
        public int hWnd => 0;

        public bool LoadCDRData(object data) => data != null;

        /// <summary>Opens an empty exam for the document's patient.</summary>
        public bool NewExam(bool prompt) => !string.IsNullOrEmpty(((ICDRPatient) Patient).IDNumber);

        public bool ExportImage(ICDRImage image, string path, int format)
        {
            if (!(image is Image standIn) || standIn.Bitmap == null) return false;
            standIn.Bitmap.Save(path, ImageFormat.Bmp);
            return true;
        }
    }
}

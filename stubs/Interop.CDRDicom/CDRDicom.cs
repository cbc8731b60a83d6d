// Stand-in for the CDR DICOM application's automation server: no window is shown; the exam document keeps what is loaded into it and exports the stand-in images as BMP files.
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
        public void Quit() => OnQuit?.Invoke();
    }

    public class ExamDocument
    {
        public object Patient { get; private set; } = new CDRDataFactoryClass().CreatePatient();
        public object LoadedData { get; private set; }
        public bool Visible { get; set; }
        public int hWnd => 0;

        public bool LoadCDRData(object data)
        {
            LoadedData = data;
            return data != null;
        }

        /// <summary>Opens an empty exam for the document's patient.</summary>
        public bool NewExam(bool prompt)
        {
            LoadedData = null;
            return !string.IsNullOrEmpty(((ICDRPatient) Patient).IDNumber);
        }

        public bool ExportImage(ICDRImage image, string path, int format)
        {
            if (!(image is Image standIn) || standIn.Bitmap == null) return false;
            standIn.Bitmap.Save(path, ImageFormat.Bmp);
            return true;
        }
    }
}

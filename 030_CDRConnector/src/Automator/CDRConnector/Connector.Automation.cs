using System.Runtime.InteropServices;
using Automator.Connector;

namespace Automator.CDRConnector
{
    public partial class Connector
    {
        /// <summary>
        /// Starts the CDR DICOM application's automation session once, with its exam document, and
        /// drops it when the application quits.
        /// </summary>
        private void InitializeCdrAutomation()
        {
            if (_cdrApplication != null)
                return;

            Logger.LogInfo("Starting CDR automation.");
            _cdrApplication = new CDRDicom.Application();
            _cdrApplication.OnQuit += _cdrApplication_OnQuit;
            _cdrExamDocument = _cdrApplication.ExamDocument;
        }

        private void ReleaseCdrAutomation()
        {
            if (_cdrExamDocument != null)
            {
                Marshal.ReleaseComObject(_cdrExamDocument);
                _cdrExamDocument = null;
            }

            if (_cdrApplication != null)
            {
                _cdrApplication.OnQuit -= _cdrApplication_OnQuit;
                Marshal.ReleaseComObject(_cdrApplication);
                _cdrApplication = null;
            }
        }

        public AssetCategory[] AcquisitionCapabilities => new[] { AssetCategory.Radiograph, AssetCategory.IntraOralCamera, AssetCategory.Panorex };
    }
}

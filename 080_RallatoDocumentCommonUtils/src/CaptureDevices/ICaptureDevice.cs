using System.Collections.Generic;
using Rallato.Common.Security;

namespace Rallato.Document.CommonUtils.CaptureDevices
{
    /// <summary>
    /// Raised by a capture device with the documents it acquired.
    /// </summary>
    public delegate void DocumentsAcquired(string deviceName, List<CapturedDocument> acquiredDocuments);

    /// <summary>
    /// A source of documents (scanner, webcam, screen, clipboard, file, ...) that the acquire managers list and start.
    /// </summary>
    public interface ICaptureDevice
    {
        string MenuDescription { get; }
        string DeviceName { get; }
        event DocumentsAcquired DocumentsAcquiredHandler;
        bool IsEnabled { get; }
        bool RestrictAcqusitionToImageType { get; set; }
        void DoDeviceAcquire();
        EPermission CheckRightRestriction { get; set; }
        bool AllowMultipleSelection { get; set; }
        bool ShowDeviceDefaultInUI { get; set; }
    }

    /// <summary>How the data of a captured document is held.</summary>
    public enum ECapturedObjectDataFormat
    {
        DataFormatIsActualObject,
        DocumentFormatIsAFilePointer
    }

    /// <summary>Which file types the import dialog offers.</summary>
    [System.Flags]
    public enum EImportableFileTypes
    {
        None = 0,
        ImageFormats = 1,
        SimpleTextFormats = 2,
        OLEDocumentTypes = 4,
        AllTypes = ImageFormats | SimpleTextFormats | OLEDocumentTypes
    }

    /// <summary>The view of the screen capture form.</summary>
    public interface IScreenCaptureExecuteView
    {
        System.Windows.Forms.DialogResult LaunchView();
        System.Drawing.Image GetAcquiredImage(int selectedX, int selectedY, int selectedWidth, int selectedHeight);
        void CloseView();
    }

    /// <summary>The view model that the screen capture form drives.</summary>
    public interface IScreenCaptureExecuteFormViewModel
    {
        System.Drawing.Rectangle DrawRectangle { get; set; }
        void StartSelection(int x, int y);
        void UpdateSelectedArea(int x, int y);
        void EndSelection();
    }
}

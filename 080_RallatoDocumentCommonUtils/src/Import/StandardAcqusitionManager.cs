/*
 * Adds a patient-picture capture device to AcquireManager, lists the capture devices, builds the
 * acquire menu, and turns captured documents into stored attachments. CreateNewDocuments splits
 * captured documents into images and others. Image data is turned into file paths, and large
 * in-memory images may first be downscaled and saved as PNG temp files. These become one grouped
 * image document when a target entity is given, or one unfiled document per file otherwise. Other
 * documents are written to temp files if needed and created as OLE documents. Every creation
 * passes through HandlePostCreationStuff, which may show a document-info dialog and updates
 * MostRecentAttachment, while manager events stay suspended for the whole run.
 */
using System;
using System.Collections.Generic;
using Infragistics.Win.UltraWinToolbars;
using Rallato.POAssist;
using Rallato.POAssist.Documents;
using Multimedia = System.Drawing.Imaging;
using Rallato.Common.Security;
using Rallato.Document.CommonUtils.HelperForms;
using System.Drawing;
using Rallato.Common.Documents;
using Rallato.Document.CommonUtils.CaptureDevices;
using Rallato.Common.UserDefs;
using Rallato.Document.CommonUtils.Settings;
using Rallato.Document.CommonUtils.Properties;
using POAssist = Rallato.POAssist;
using Rallato.Imaging;
using System.Windows.Forms;
using Rallato.Common;
using Persist;
using Pelnero.Common.Helpers;

namespace Rallato.Document.CommonUtils.Import
{
    public class StandardAcqusitionManager : AcquireManager
    {
        /// <summary>
        /// This is the pixel bound for both width and height when an image larger than 4000 pixels
        /// on either side is downscaled.
        /// </summary>
        private const int MAX_SIZE_OF_DISPLAYIMAGE = 2000;

        /// <summary>
        /// Creates the patient-picture device and subscribes the notify delegate to it; a derived
        /// constructor body runs only after all of this.
        /// </summary>
        public StandardAcqusitionManager(DocumentsAcquired NotifyDelegate)
            : base(NotifyDelegate, EPermission.DocCenterAcquire, false, true)
        {
            InitializePatientPictureDevice();
            ShowDeviceDefaultsInUI(true);
            this.PatientPictureDevice.DocumentsAcquiredHandler += NotifyDelegate;
        }
        /// <summary>
        /// This method only creates the device when none exists. Unlike the other devices here, it
        /// allows only single selection.
        /// </summary>
        internal void InitializePatientPictureDevice()
        {
            if (this.PatientPictureDevice == null)
            {
                this.PatientPictureDevice = new PatPictCapture()
                {
                    RestrictAcqusitionToImageType = false,
                    CheckRightRestriction = EPermission.DocCenterAcquire,
                    AllowMultipleSelection = false
                };
            }
        }
        /// <summary>
        /// Builds a fresh defaults object on each call; nothing is cached between calls.
        /// </summary>
        internal DCDeviceDefaults GetDeviceDefaults(string deviceName, DocumentManager manager) => new DCDeviceDefaults(deviceName, manager);
        /// <summary>
        /// Holds the attachment from the last successful creation and is reset to null after a
        /// failure or cancel.
        /// </summary>
        public POAssist.Documents.DCDocumentAttachment MostRecentAttachment { get; set; }

        /// <summary>
        /// The patient is assigned first, so IsEnabled reflects it. Only tools whose Key equals the
        /// device's DeviceName are enabled or disabled.
        /// </summary>
        public void UpdateImportFromPatientPictureMenuItem(UltraToolbarsManager toolbarManager, Patient patient)
        {
            this.PatientPictureDevice.CurrentPatient = patient;
            foreach (var tool in toolbarManager.Tools)
            {
                if (tool.Key == this.PatientPictureDevice.DeviceName)
                {
                    tool.SharedProps.Enabled = this.PatientPictureDevice.IsEnabled;
                }
            }
        }   
        public PatPictCapture PatientPictureDevice { get; set; }
        /// <summary>
        /// The list is rebuilt on each read in a fixed order: file, clipboard, patient picture,
        /// screen, then any scanners and webcams.
        /// </summary>
        public override List<ICaptureDevice> AllDevices
        {
            get
            {
                List<ICaptureDevice> allDevices = new List<ICaptureDevice>();
                allDevices.Add(FileCaptureDevice);
                allDevices.Add(ClipboardCaptureDevice);
                if (this.PatientPictureDevice == null)
                {
                    InitializePatientPictureDevice();
                }
                allDevices.Add(this.PatientPictureDevice);
                allDevices.Add(this.ScreenCaptureDevice);
                if (_scannerDevices != null)
                {
                    allDevices.AddRange(_scannerDevices);
                }
                if (_webcamDevices != null)
                {
                    allDevices.AddRange(_webcamDevices);
                }
               
                return allDevices;
            }
        }

        /// <summary>
        /// Calls AcquireManager's version directly, skipping this class's override, so no
        /// patient-picture button is added.
        /// </summary>
        public void PopulateInfragisticsAcquireMenuExcludePatPicture(UltraToolbarsManager toolbarManager, PopupMenuTool menurootNode, UltraToolbar acquireToolbar)
        {
            base.PopulateInfragisticsAcquireMenu(toolbarManager,menurootNode, acquireToolbar);
        }
        public override void PopulateInfragisticsAcquireMenu(UltraToolbarsManager toolbarManager, PopupMenuTool menurootNode, UltraToolbar acquireToolbar)
        {
            
            //Create tool for importing PatientPictures
            CreateButtonTool(this.PatientPictureDevice, toolbarManager, menurootNode, acquireToolbar, "AcquireMenu", Resources.patImageImport22, Resources.patImageImport);
            
            //Create DocCenter Import Menu Items
            base.PopulateInfragisticsAcquireMenu(toolbarManager, menurootNode, acquireToolbar);
        }

        /// <summary>
        /// Returns the first device whose name matches exactly, or null. It goes through the
        /// virtual AllDevices, so an override may create devices as a side effect.
        /// </summary>
        public ICaptureDevice FindDeviceByName(string name)
        {
            foreach (ICaptureDevice device in this.AllDevices)
            {
                if(device.DeviceName == name)
                {
                    return device;
                }
            }
            return null;
        }
        /// <summary>
        /// The returned value is the result of the last creation only. For example, if two unfiled
        /// images are created and the first fails but the second succeeds, the method returns
        /// Success. If an exception is thrown, it is logged and the value reached so far is
        /// returned, which is Undefined if nothing was created yet.
        /// </summary>
        public EDocumentAcquisitionResult CreateNewDocuments(string deviceName, 
                                                        List<CapturedDocument> documents, 
                                                        IDocumentAttachmentEntity attachToEnity, 
                                                        DocumentManager manager)
        {
            DCDocumentAttachment newAttachment;
            EDocumentAcquisitionResult result = EDocumentAcquisitionResult.Undefined;
            try
            {
                // Paired with ResumeEvents in the finally block, so events resume even when
                // creation throws.
                manager.SuspendEvents();
                DCDeviceDefaults defaults = this.GetDeviceDefaults(deviceName, manager);

                List<CapturedDocument> imageDocList = new List<CapturedDocument>();
                List<CapturedDocument> otherDocList = new List<CapturedDocument>();
                // Only the Image format goes to the image path; every other format is handled as
                // an OLE document below.
                foreach (CapturedDocument doc in documents)
                {
                    if (doc.EDocumentFormat == EDocumentFormat.Image)
                    {
                        imageDocList.Add(doc);
                    }
                    else
                    {
                        otherDocList.Add(doc);
                    }
                }



                //create image documents first so that they can be potentially grouped
                if (imageDocList.Count >0)
                {
                    List<string> fileList = this.ConvertImageListToFileList(imageDocList);
                    DBOpResult opResult;
                    if (attachToEnity != null)
                    {
                        // A single call creates one attachment for all image files, using the
                        // category, description and orientation from the defaults.
                        opResult = manager.CreateNewImageDocument(
                            fileList, attachToEnity.AttachmentKey, defaults.Category, out newAttachment,
                            defaults.Description, defaults.Orientation);
                        result = this.HandlePostCreationStuff(defaults, opResult, newAttachment, manager);
                    }
                    else //unfiled
                    {
                        //currently do not allow scanned in images to have their images grouped
                        foreach (string fileName in fileList)
                        {
                            // Unfiled images are created one per file, with no description and
                            // normal orientation; the defaults are used only for the post-creation
                            // handling.
                            opResult = manager.CreateUnfiledImageDocument(fileName, out newAttachment, null,
                                EImageOrientation.Normal);
                            result = this.HandlePostCreationStuff(defaults, opResult, newAttachment, manager);
                        }
                    }
                }
                //create all other documents
                foreach (CapturedDocument doc in otherDocList)
                {
                    // Data that is not already a file path is treated as a string and written to a
                    // temp file. The caller's CapturedDocument is then changed to point at that
                    // file.
                    if (doc.ECapturedDataFormat != ECapturedObjectDataFormat.DocumentFormatIsAFilePointer)
                    {
                        string tempFile =
                                                 System.IO.Path.GetTempFileName();

                        System.IO.File.WriteAllText(tempFile, doc.Data as string);
                        doc.ECapturedDataFormat = ECapturedObjectDataFormat.DocumentFormatIsAFilePointer;
                        doc.Data = tempFile;
                    }
                    if (attachToEnity != null)
                    {
                        DBOpResult opResult = manager.CreateNewOLEDocument((string)doc.Data, 
                                                                            doc.EDocumentFormat, 
                                                                            attachToEnity.AttachmentKey, 
                                                                            out newAttachment, 
                                                                            defaults.Category, 
                                                                            defaults.Description);
                        result = this.HandlePostCreationStuff(defaults, opResult, newAttachment, manager);
                    }
                    else
                    {
                        // Unfiled documents get a null category and an empty description instead
                        // of the defaults.
                        DBOpResult opResult = manager.CreateNewOLEDocument((string)doc.Data,
                                                                            doc.EDocumentFormat,
                                                                            UnfiledDocumentEntity.UnfiledAttachmentKey,
                                                                            out newAttachment,
                                                                            null,
                                                                            string.Empty); //with no description, we 
                                                                            //will get the human readable filename
                        result = this.HandlePostCreationStuff(defaults, opResult, newAttachment, manager);

                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error creating document[s] : " + ex.Message);
            }
            finally
            {
                manager.ResumeEvents();
            }
            return result;
        }
        /// <summary>
        /// Success and NoAction both count as success. The document-info dialog appears only when
        /// the defaults ask for it and the attachment is not unfiled. OK maps to Success, Cancel
        /// maps to UserCanceled, and any other dialog result maps to Failure. The attachment is
        /// dereferenced only on the success path.
        /// </summary>
        EDocumentAcquisitionResult HandlePostCreationStuff(DCDeviceDefaults defaults, 
                                                          DBOpResult res, 
                                                          DCDocumentAttachment attachment, 
                                                          DocumentManager man)
        {
            EDocumentAcquisitionResult result = EDocumentAcquisitionResult.Undefined;
            if (res.Result != EDBResult.Success && res.Result != EDBResult.NoAction)
            {
                MostRecentAttachment = null;
                result = EDocumentAcquisitionResult.Failure;
            }
            else 
            {
                if (defaults.ShowDocumentInformation &&
                    attachment.DocumentAttachmentKey.Type != EAttachmentEntityType.Unfiled)
                {
                    DialogResult docInfoResults = DocumentInfoForm.Launch(attachment, man, true);
                    if (docInfoResults == DialogResult.OK)
                    {
                        MostRecentAttachment = attachment;
                        result = EDocumentAcquisitionResult.Success;
                    }
                    else if (docInfoResults == DialogResult.Cancel)
                    {
                        MostRecentAttachment = null;
                        result = EDocumentAcquisitionResult.UserCanceled;
                    }
                    else
                    {
                        MostRecentAttachment = null;
                        result = EDocumentAcquisitionResult.Failure;
                    }


                }
                else
                {
                    result = EDocumentAcquisitionResult.Success;
                    MostRecentAttachment = attachment;
                }
            }
            return result;
        }
        /// <summary>
        /// Only documents holding an actual Image object are written to temp files; for every other
        /// document, Data is taken as a path as-is. A temp file's path is added whether or not the
        /// save reports success.
        /// </summary>
        List<string> ConvertImageListToFileList(List<CapturedDocument> documents)
        {
            List<string> result = new List<string>();

            EDowngrageImageResolution eDownGrage = DCSettingsManager.DowngrageImageResolution;
            bool wasAuto = false;
            foreach (CapturedDocument doc in documents)
            {
                if (doc.ECapturedDataFormat == ECapturedObjectDataFormat.DataFormatIsActualObject)
                {
                    Image img = (Image)doc.Data;
                    string intermediateFile = System.IO.Path.GetTempFileName();
                    Image resized = img;
                    // The test is strictly greater than, so a 4000 by 4000 image is left at full
                    // size.
                    if(img.Width > 4000 || img.Height > 4000 )
                    {
                        // wasAuto makes the Ask dialog appear at most once per call, and its
                        // answer is reused for every later large image in the same batch.
                        if (!wasAuto)
                        {
                            wasAuto = true;
                            if (eDownGrage == EDowngrageImageResolution.Ask)
                            {
                                eDownGrage = DowngradeImageResolutionForm.Launch();
                            }
                        }
                        if (eDownGrage == EDowngrageImageResolution.DowngradeImage)
                        {
                            // For example, a 5000 by 3000 image fitted into 2000 by 2000 keeps its
                            // 5:3 ratio and comes out at 2000 by 1200.
                            resized = ImageFilters.ResizeImageMaintainAspectRatio(img, MAX_SIZE_OF_DISPLAYIMAGE, MAX_SIZE_OF_DISPLAYIMAGE);
                        }
                    }
                    SaveImageWithDocumentCenterCompressionSettings(intermediateFile, resized);
                    result.Add(intermediateFile);
                }
                else
                {
                    result.Add(doc.Data as string);
                }
            }
            return result;
        }
        /// <summary>
        /// Saves as PNG with a quality argument of 100. Any exception is logged, and the method
        /// returns false instead of throwing.
        /// </summary>
        public static bool SaveImageWithDocumentCenterCompressionSettings(string fileName, Image i)
        {
            try
            {
                ImageExporter.SaveToFile(fileName, i, Multimedia.ImageFormat.Png, 100);
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error saving intermedate image : " + ex.Message);
            }
            return false;
        }
        /// <summary>
        /// This is a pass-through to ImageImporter with the same arguments.
        /// </summary>
        public static Image SafeGetThumbnailFromFile(string fileName, int Width, int Height)
        {
            return ImageImporter.SafeGetThumbnailFromFile(fileName, Width, Height);
        }
    }
}

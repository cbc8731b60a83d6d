/*
 * Capture device that lets the user pick files through DocumentImportDialog and reports them as
 * CapturedDocuments holding file paths. DoDeviceAcquire requires an attached handler and the
 * configured permission, then calls GetFiles; GetFileNames chooses the dialog filter from the two
 * restriction flags, and CheckFileFormats rejects the whole selection if any extension maps to
 * Undefined. The handler is raised only when at least one document results.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Rallato.Document.CommonUtils.CaptureDevices;
using System.IO;
using Rallato.Common.Documents;
using Rallato.Shared.Legacy;
using Rallato.Common.Security;
using Rallato.Shared.Forms;

namespace Rallato.Document.CommonUtils.CaptureDevices
{
    /// <summary>
    /// Capture device that imports external documents from the local file system.
    /// </summary>
    public class FromFileCapture : ICaptureDevice
    {
        /// <summary>
        /// Defaults: single selection, images only, and no password check.
        /// </summary>
        public FromFileCapture()
        {
            this.AllowMultipleSelection = false;
            this.RestrictAcqusitionToImageType = true;

            this.CheckRightRestriction = EPermission.NoPasswordRequired;
        }

        public string MenuDescription
        {
            get { return "Import from &File..."; }
        }

        public string DeviceName
        {
            get { return "Import From File"; }
        }

        public event DocumentsAcquired DocumentsAcquiredHandler;
        
        public bool IsEnabled
        {
            get
            {
                return true;
            }
        }

        public void DoDeviceAcquire()
        {
            if (this.DocumentsAcquiredHandler != null && this.IsEnabled)
            {
                // GetFiles repeats this permission check, so callers that use GetFiles directly
                // are gated by it as well.
                if (this.CheckRightRestriction == EPermission.NoPasswordRequired || Password.CheckRights(this.CheckRightRestriction))
                {
                    List<CapturedDocument> docs = GetFiles();
                    // A cancelled dialog, a failed permission check or a rejected format all yield
                    // an empty list, and then no event is raised.
                    if (docs.Count > 0)
                    {
                        DocumentsAcquiredHandler( this.DeviceName, docs );
                    }                    
                }
            }
        }

        /// <summary>
        /// In GetFileNames this flag takes precedence; the image-and-text restriction applies only
        /// when this one is false.
        /// </summary>
        public bool RestrictAcqusitionToImageType { get; set; }

        public bool RestrictAcquistionToImageAndTextTypes { get; set; }

        public bool AllowMultipleSelection { get; set; }

        public EPermission CheckRightRestriction { get; set; }

        public bool ShowDeviceDefaultInUI { get; set; }

        public List<CapturedDocument> GetFiles()
        {
            List<CapturedDocument> docs = new List<CapturedDocument>();

            if ((this.CheckRightRestriction == EPermission.NoPasswordRequired) || Password.CheckRights( this.CheckRightRestriction ))
            {
                string[] fileNames = GetFileNames();
                if (fileNames.Length > 0)
                {
                    // All-or-nothing: one unsupported file blocks every file in the selection.
                    if (CheckFileFormats( fileNames ))
                    {
                        foreach (string file in fileNames)
                        {
                            // Data is the path string, not the file contents, as the
                            // DocumentFormatIsAFilePointer flag records.
                            docs.Add( new CapturedDocument( file, GetDocumentFormat( file ), ECapturedObjectDataFormat.DocumentFormatIsAFilePointer ) );
                        }
                    }
                    else
                    {
                        // The wording depends on the selection count, and the single-file case
                        // names the file.
                        if (fileNames.Length == 1)
                            MessageBox.Show( "The file \"" + fileNames[0] + "\" is in an unknown or unsupported file format\nThe document cannot be added." );
                        else
                            MessageBox.Show( "One or more selected files is in an unknown or unsupported file format\nThe documents cannot be added." );
                    }
                }
            }
            return docs;
        }

        
        private string[] GetFileNames()
        {
            string[] files;
            // Image-only wins, then image plus text; with neither flag set, AllTypes is offered.
            if (RestrictAcqusitionToImageType)
            {
                files = DocumentImportDialog.GetFileList( EImportableFileTypes.ImageFormats, AllowMultipleSelection );
            }
            else if (RestrictAcquistionToImageAndTextTypes)
            {
                files = DocumentImportDialog.GetFileList( EImportableFileTypes.ImageFormats | EImportableFileTypes.SimpleTextFormats, AllowMultipleSelection );
            }
            else
            {
                files = DocumentImportDialog.GetFileList( EImportableFileTypes.AllTypes, AllowMultipleSelection );
            }
            return files;
        }

        /// <summary>
        /// The loop does not stop at the first bad file; an empty array returns true.
        /// </summary>
        public bool CheckFileFormats(string[] fileNames)
        {
            bool validFileType = true;
            foreach (string file in fileNames)
            {
                if (GetDocumentFormat( file ) == Rallato.Common.Documents.EDocumentFormat.Undefined)
                {
                    validFileType = false;
                }
            }
            return validFileType;
        }

        /// <summary>
        /// The format comes from the extension alone via DocumentExtensionHelper; a name FileInfo
        /// rejects, such as an empty string, throws, is logged and maps to Undefined.
        /// </summary>
        public static Rallato.Common.Documents.EDocumentFormat GetDocumentFormat(string fileName)
        {
            try
            {
                FileInfo fileInfo = new FileInfo( fileName );
                return DocumentExtensionHelper.GetFormatFromExtension( fileInfo.Extension );
            }
            catch (Exception e)
            {   
                Console.WriteLine("Error getting file type from extension:" + e.Message);
            }
            return Rallato.Common.Documents.EDocumentFormat.Undefined;
        }
    }


}

/*
 * Writes the pages of a DCDocument to disk, taking the target path either from a save dialog or
 * from the directory, name and extension a caller sets. The static helpers CopyFilesToDirectory
 * and the SaveToFile overloads create and configure an Exporter for each document and call Export,
 * which dispatches on the document format to an image, file-copy or text writer.
 * SaveToFileForEAttachment writes files on its own. The instance writers start from
 * ExportFullFileName, which normalises the directory, name and extension properties and caches
 * their combination. Before each write, TryResolveFileConflicts applies a stored
 * OverwriteFileAction or asks the user for one. That choice stays on the instance, so it carries
 * across pages and, in CopyFilesToDirectory, across documents.
 */
using Rallato.Common.Documents;
using Rallato.Common.Helpers;
using Rallato.Common.Security;
using Rallato.Document.CommonUtils.HelperForms;
using Rallato.Document.CommonUtils.Settings;
using Rallato.Imaging;
using Rallato.POAssist.Documents;
using Rallato.POAssist.Progress.TxCases;
using Rallato.Shared.Legacy;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Rallato.Document.CommonUtils.Export
{
    /// <summary>
    /// Represents a class that files can be exported with.
    /// </summary>
    public class Exporter
    {
        /// <summary>
        /// Length limit passed to PathHelper.MakeFileNameLegit whenever a file name is derived from
        /// the document description, both in the constructor and in GetExportFullFileName.
        /// </summary>
        private const int MaxFileNameLength = 200;

        /// <summary>
        /// The restricted directory to export files to
        /// </summary>
        private Uri _restrictedDirectoryUri;

        /// <summary>
        /// Each of the ExportDirectory, ExportFileName and ExportFileExtention setters sets this
        /// flag to whether that call changed its value. It reflects only the latest setter call, so
        /// assigning an unchanged value clears it. ExportFullFileName rebuilds _fullFileName while
        /// the flag is set or the cached value is blank.
        /// </summary>
        private bool _isExportFileNameChanged;
        private string _fullFileName;


        #region Construction and Destruction

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="document">Document to export</param>
        public Exporter(DCDocument document) :
            this(document, -1, -1)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="document">Document to export</param>
        /// <param name="fromPage">First page to export</param>
        /// <param name="toPage">Last page to export</param>
        public Exporter(DCDocument document, int fromPage, int toPage)
        {
            Document = document;
            FromPageIdx = fromPage;
            ToPageIdx = toPage;
            IsFolderSelectionAllowed = true;
            // Invalid until a caller or the save dialog picks a format. GetDefaultExportExtention,
            // called just below, reads it for image documents.
            ExportImageFormat = EImageExportFormat.Invalid;
            OverwriteFileAction = OverwriteFileAction.Undefined;
            // With no document the name starts empty. Otherwise the description is turned into a
            // legal file name, and the format's default extension is then put on it by
            // Path.ChangeExtension.
            ExportFileName = document != null ? PathHelper.MakeFileNameLegit(document.Description, '_', MaxFileNameLength) : string.Empty;
            ExportFileExtention = GetDefaultExportExtention();
            ExportFileName = Path.ChangeExtension(ExportFileName, ExportFileExtention);

            // Extension of the first DCPage's original file name, or null when there is no such
            // page. The save dialog uses it to choose between Office filter sets, and
            // GetDefaultExportExtention returns it for Word, Excel, PowerPoint and RTF.
            OriginalFileExtention = Path.GetExtension((Document.DocumentPages.OfType<DCPage>().FirstOrDefault())?.OriginalFileName);
        }

        #endregion


        #region Properties

        /// <summary>
        /// First document page (index) to export/
        /// </summary>
        /// <remarks>
        /// 0-based index - so for example first page is 0, second 1, etc.
        /// </remarks>
        public int FromPageIdx
        {
            get;
            set;
        }

        /// <summary>
        /// Last document page (index) to export. 
        /// </summary>
        /// <remarks>
        /// 0-based index - so for example first page is 0, second 1, etc.
        /// </remarks>
        public int ToPageIdx
        {
            get;
            set;
        }

        /// <summary>
        /// Document to export.
        /// </summary>
        public DCDocument Document
        {
            get;
            private set;
        }

        /// <summary>
        /// True if all document pages need to be exported.
        /// </summary>
        public bool IsAllPagesSelected
        {
            // The single-argument constructor passes -1 for both indexes, which selects every
            // page. If only one index is negative, IsInRangeToExport uses the range test:
            // FromPageIdx -1 with ToPageIdx 2 selects indexes 0 to 2.
            get { return FromPageIdx < 0 && ToPageIdx < 0; }
        }

        /// <summary>
        /// Restricted directory which must not be permitted for selection
        /// by the user to export to.
        /// </summary>
        public string RestrictedDirectory
        {
            get { return _restrictedDirectoryUri != null ? _restrictedDirectoryUri.LocalPath : string.Empty; }
            set
            {
                // A blank value clears the restriction. Any other value goes through the Uri
                // constructor, so a value that is not an absolute path throws UriFormatException,
                // and the getter returns the Uri's LocalPath form.
                _restrictedDirectoryUri = null;
                if (!string.IsNullOrWhiteSpace(value))
                {
                    _restrictedDirectoryUri = new Uri(value);
                }
            }
        }


        public string OriginalFileExtention
        {
            get;
            private set;
        }

        /// <remarks>
        /// This path can be long
        /// </remarks>
        public string ExportFullFileName
        {
            get
            {
                // GetExportFullFileName reassigns ExportDirectory, ExportFileName and
                // ExportFileExtention, so reading this property can change those three properties
                // as well.
                if(_isExportFileNameChanged || string.IsNullOrWhiteSpace(_fullFileName))
                {
                    _fullFileName = GetExportFullFileName();
                }
                return _fullFileName;
            }
        }

        public EImageExportFormat ExportImageFormat
        {
            get;
            set;
        }

        public bool IsFolderSelectionAllowed
        {
            get;
            set;
        }

        public string ExportDirectory
        {
            get { return _exportDirectory; }
            set
            {
                _isExportFileNameChanged = _exportDirectory != value;
                _exportDirectory = value;
            }
        }
        private string _exportDirectory;


        public string ExportFileName
        {
            get { return _exportFileName; }
            set
            {
                _isExportFileNameChanged = _exportFileName != value;
                _exportFileName = value;
            }
        }
        private string _exportFileName;

        public string ExportFileExtention
        {
            get { return _exportFileExtention; }
            set
            {
                _isExportFileNameChanged = _exportFileExtention != value;
                _exportFileExtention = value;
            }
        }
        private string _exportFileExtention;

        public OverwriteFileAction OverwriteFileAction
        {
            get;
            set;
        }

        #endregion

        #region INTERFACE


        /// <summary>
        /// Exports each document with its own Exporter. It returns false only when the user lacks
        /// the DocCenterExport right, docs is empty or an exception is thrown. Cancelling a dialog
        /// or choosing Skip returns true.
        /// </summary>
        public static bool CopyFilesToDirectory(
            string initalDirectory,
            List<DCDocument> docs,
            bool showCurrentPage,
            int currentPageidx,
            string restrictedDirectory = null)

        {
            if (!Password.CheckRights(EPermission.DocCenterExport)
                || !docs.Any())
            {
                return false;
            }

            try
            {
                string initialDir = initalDirectory;
                bool useInitalDir = false;
                OverwriteFileAction overwriteFileAction = OverwriteFileAction.Undefined;
                // For several documents the folder is chosen once in MultiExportForm, which opens
                // at the user's Personal folder rather than at initalDirectory. Each exporter's
                // own save dialog is then turned off.
                if (docs.Count > 1)
                {
                    MultiExportForm form = new MultiExportForm(Environment.GetFolderPath(Environment.SpecialFolder.Personal));
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        initialDir = form.Directory;
                        useInitalDir = true;
                    }
                    else
                    {
                        return true;
                    }
                }

                foreach (DCDocument doc in docs)
                {
                    Exporter exporter = new Exporter(doc);
                    exporter.ExportDirectory = initialDir;
                    exporter.RestrictedDirectory = restrictedDirectory;
                    // For a single document the save dialog is shown and opens in initalDirectory.
                    exporter.IsFolderSelectionAllowed = !useInitalDir;
                    // Starts from the choice stored by the previous document's exporter, so an
                    // apply-to-all answer in the overwrite dialog holds for later documents.
                    exporter.OverwriteFileAction = overwriteFileAction;

                    //If only one images is being exported then check if the caller
                    //wants a page(s) selection dialog to be displayed
                    bool isImage = exporter.Document.DocumentFormat == EDocumentFormat.Image;
                    // Page selection is offered only for a single image document with more than
                    // one page. Other cases export all pages.
                    if (docs.Count == 1 && isImage && exporter.Document.DocumentPages.Count > 1)
                    {
                        SelectPagesForm pgForm = new SelectPagesForm(showCurrentPage, exporter.Document.DocumentPages.Count);
                        if (pgForm.ShowDialog() != DialogResult.OK)
                        {
                            return true; //Not really an error, but user canceled operation
                        }
                        else if (pgForm.Selection == SelectPagesResult.Current)
                        {
                            // currentPageidx is used as given, so it must already be a 0-based
                            // index.
                            exporter.FromPageIdx = currentPageidx;
                            exporter.ToPageIdx = currentPageidx;
                        }
                        else if (pgForm.Selection == SelectPagesResult.Range)
                        {
                            // Subtracting 1 turns the form's page numbers into 0-based indexes;
                            // pages 2 to 4 become indexes 1 to 3.
                            exporter.FromPageIdx = pgForm.FromPage - 1;
                            exporter.ToPageIdx = pgForm.ToPage - 1;
                        }
                    }
                    exporter.Export();

                    //In this case the caller (AttachmentNavigator UI form can either display
                    //the directory selection form exactly 1 time or we can set the exporter to use the 
                    //inital attachment specified in the 1st iteration of this loop
                    if (exporter.OverwriteFileAction == OverwriteFileAction.Skip)
                    {
                        // A stored Skip ends the whole batch, so no later document is exported.
                        return true;
                    }

                    overwriteFileAction = exporter.OverwriteFileAction;
                }
            }
            catch (Exception ex)
            {
                // The error goes only to the console; the caller just receives false.
                Console.WriteLine("Error copying document files to directory: " + ex.Message);
                return false;
            }

            return true;
        }


        /// <summary>
        /// Exports the given document to a file.
        /// </summary>
        /// <param name="doc">Document to export.</param>
        public static void SaveToFile(string path, DCDocument doc, EImageExportFormat format, bool showFolderSelectionDialog = true)
        {
            // Splits a full path into directory, bare name and extension for the overload that
            // takes the three parts.
            string dir = Path.GetDirectoryName(path);
            string file = Path.GetFileNameWithoutExtension(path);
            string ext = Path.GetExtension(path);
            SaveToFile(dir, file, ext, doc, format, showFolderSelectionDialog);
        }

        public static void SaveToFile(string directory, string fileName, DCDocument doc, EImageExportFormat format, bool showFolderSelectionDialog = true)
        {
            // A blank directory means fileName is treated as a full path and passed to the path
            // overload. A blank fileName means directory is treated that way. Otherwise the
            // extension is split off fileName.
            if (string.IsNullOrWhiteSpace(directory))
            {
                //Directory not specified.
                SaveToFile(fileName, doc, format, showFolderSelectionDialog);
            }
            else if (string.IsNullOrWhiteSpace(fileName))
            {
                //File name is not specified.
                SaveToFile(directory, doc, format, showFolderSelectionDialog);
            }
            else
            {
                //Both directory and filename are specified.
                string file = Path.GetFileNameWithoutExtension(fileName);
                string ext = Path.GetExtension(fileName);
                SaveToFile(directory, file, ext, doc, format, showFolderSelectionDialog);
            }
        }

        public static void SaveToFile(string directory, string fileName, string ext, DCDocument doc, bool showFolderSelectionDialog = true)
        {
            // Uses the image format stored in DCSettingsManager.
            SaveToFile(directory, fileName, ext, doc, DCSettingsManager.ExportImageFormat, showFolderSelectionDialog);
        }

        public static void SaveToFile(string directory, string fileName, string extention, DCDocument doc, EImageExportFormat format, bool showFolderSelectionDialog = true)
        {
            var exporter = new Exporter(doc);
            exporter.IsFolderSelectionAllowed = showFolderSelectionDialog;
            exporter.ExportFileExtention = extention;
            exporter.ExportImageFormat = format;
            // Replaces the name the constructor derived from the description. A blank value makes
            // GetExportFullFileName derive it again, and a value containing a directory overrides
            // the directory argument.
            exporter.ExportFileName = fileName;
            exporter.ExportDirectory = directory;
            exporter.Export();
        }

        /// <summary>
        /// Writes the document into dir for an attachment and returns an EEformRes value as an int.
        /// Image pages are saved as JPEG files named fileName-1.jpg, fileName-2.jpg and so on.
        /// Text, PDF and RTF documents are written from the first page's string, and any other
        /// format throws NotImplementedException.
        /// </summary>
        public static int SaveToFileForEAttachment(string dir, string fileName, DCDocument doc, int maxX, int maxY)
        {
            string ext = ".jpg";
            int exported = 0, export_success = 0;
            int retCode = (int)EEformRes.rNO_DATA;

            // Strips only a three-character extension: "scan.jpg" (last dot at index 4, length 8)
            // becomes "scan". "scan.jpeg" is kept whole, so its first page becomes
            // "scan.jpeg-1.jpg".
            if (fileName.LastIndexOf('.') >= 0 && fileName.LastIndexOf('.') == fileName.Length - 4)
            {
                fileName = fileName.Remove(fileName.LastIndexOf('.'));
            }

            // Removes every trailing backslash and then adds exactly one, so "C:\out\\" and
            // "C:\out" both become "C:\out\".
            while (dir.EndsWith("\\"))
            {
                dir = dir.Remove(dir.LastIndexOf('\\'));
            }
            dir += "\\";

            ImageFormat frmt = ImageFormat.Jpeg;
            if (EDocumentFormat.Image == doc.DocumentFormat)
            {
                int retries = 0;

                string fPath = string.Format("{0}{1}{2}", dir, fileName, ext);


                foreach (DCPage page in doc.DocumentPages)
                {
                    exported++;

                    string orientation = string.Empty;

                    switch (page.Orientation)
                    {
                    case EImageOrientation.Left:
                        orientation = "L";
                        break;
                    case EImageOrientation.EntireMouth:
                        orientation = "M";
                        break;
                    case EImageOrientation.Right:
                        orientation = "R";
                        break;
                    case EImageOrientation.Inner:
                        orientation = "I";
                        break;
                    case EImageOrientation.Outer:
                        orientation = "O";
                        break;
                    }

                    // The counter numbers pages from 1 in document order. A page whose save fails
                    // still uses up its number.
                    retries++;
                    fPath = string.Format("{0}{1}-{2}{3}", dir, fileName, retries, ext);

                    // The cached image is used when there is one. Otherwise the page data is
                    // treated as an image file path and loaded.
                    Image img = page.CachedImage;
                    if (img == null)
                    {
                        img = ImageImporter.SafeLoadImage(page.PageData as string);
                    }

                    Image thumbnail = ImageFilters.ResizeImageMaintainAspectRatio(img, maxX, maxY);
                    // Only Left, EntireMouth, Right, Inner and Outer set a letter. Any other
                    // orientation leaves the string empty and no watermark is drawn.
                    if (orientation.Length > 0)
                    {
                        // The mark's box is 1/16 of the thumbnail in each dimension, placed at
                        // 14/16 of its width and height. For a 160x120 thumbnail: x = 105, y =
                        // 140, box 10x7, Point (140, 105), since Point takes the width-based y
                        // first.
                        int x = thumbnail.Height * 14 / 16;
                        int y = thumbnail.Width * 14 / 16;
                        int width = thumbnail.Width / 16;
                        int height = thumbnail.Height / 16;
                        Rectangle boundingBox = new Rectangle(0, 0, width, height);
                        Point location = new Point(y, x);
                        thumbnail = ImageExporter.AddOrientationWatermark(thumbnail, orientation, location, boundingBox);
                    }

                    try
                    {
                        // A failed save sets retCode to unsuccessful and the loop goes on with the
                        // next page. The tally after the branches decides the final code.
                        ImageExporter.SaveToFile(fPath, thumbnail, frmt, 100);
                        export_success++;
                    }
                    catch (Exception ex)
                    {
                        retCode = (int)EEformRes.rUNSUCCESSFUL;
                        Console.WriteLine("Unable to export file : " + ex.Message);
                    }
                }
            }
            else if (EDocumentFormat.Text == doc.DocumentFormat ||
                     EDocumentFormat.PDF == doc.DocumentFormat ||
                     EDocumentFormat.RTF == doc.DocumentFormat)
            {
                // Only the first page is written, as a string, to dir plus fileName plus the
                // format's default extension.
                string exportName = Path.Combine(dir, fileName + DocumentExtensionHelper.GetDefaultExtension(doc.DocumentFormat));
                string textData = (doc.DocumentPages[0] as DCPage).PageData as string;
                StreamWriter writer = null;

                try
                {
                    exported++;
                    writer = new StreamWriter(exportName);
                    writer.Write(textData);
                    export_success++;
                }
                catch (Exception ex)
                {
                    retCode = (int)EEformRes.rUNSUCCESSFUL;
                    Console.WriteLine("Unable to export file : " + ex.Message);
                }
                finally
                {
                    // writer stays null when the StreamWriter constructor itself failed, so Close
                    // runs only for a file that was opened.
                    if (writer != null)
                    {
                        writer.Close();
                    }
                }
            }
            else
            {
                throw new NotImplementedException("Implementation of OLE needed");
            }

            // The tally overrides any earlier retCode: every attempt saved gives rSUCCESS, some
            // saved gives rPARTIAL_SUCCESS, none gives rUNSUCCESSFUL. With zero attempts, such as
            // an image document without pages, rNO_DATA is kept.
            if (exported > 0)
            {
                if (exported == export_success)
                {
                    retCode = (int)EEformRes.rSUCCESS;
                }
                else if (export_success > 0)
                {
                    retCode = (int)EEformRes.rPARTIAL_SUCCESS;
                }
                else
                {
                    retCode = (int)EEformRes.rUNSUCCESSFUL;
                }
            }

            return retCode;
        }


        public bool Export()
        {
            // With folder selection off, the directory, name and extension already set are used as
            // they are. The method returns false only for an Undefined format, so a cancelled
            // dialog writes nothing but still returns true.
            bool exportConflictResolved = !IsFolderSelectionAllowed;

            if (Document.DocumentFormat == EDocumentFormat.Undefined)
            {
                //Error saving to file. Document format is undefined.
                Console.WriteLine("Attempt to export Undefined type of file.");
                return false;
            }

            if (IsFolderSelectionAllowed)
            {
                exportConflictResolved = LaunchFolderSelectionDialog();
            }

            if (exportConflictResolved)
            {
                // Image pages are re-encoded from their files, Office and XML documents are copied
                // from the file named by the first page, and text-like formats are written from
                // string data. Any other format throws NotImplementedException.
                switch (Document.DocumentFormat)
                {
                case EDocumentFormat.Image:
                    ExportImageAttachments();
                    break;

                case EDocumentFormat.Word:
                case EDocumentFormat.Excel:
                case EDocumentFormat.PowerPoint:
                case EDocumentFormat.XML:
                    ExportFileBasedAttachment();
                    break;

                case EDocumentFormat.PDF:
                case EDocumentFormat.RTF:
                case EDocumentFormat.Text:
                case EDocumentFormat.HTML:
                case EDocumentFormat.EConsent:
                    ExportTextBasedAttachments();
                    break;

                default:
                    throw new NotImplementedException("Implementation of Non-specific file type needed");
                }
            }

            return true;
        }

        private void ExportFileBasedAttachment()
        {
            string outputFileName = ExportFullFileName;

            // The first page's data is the source file path. KeepBoth has already replaced
            // outputFileName with a unique name. The last File.Copy argument allows overwriting
            // only while Overwrite is stored.
            if (TryResolveFileConflicts(ref outputFileName))
            {
                File.Copy(
                    (Document.DocumentPages.First()).PageData as string,
                    outputFileName,
                    OverwriteFileAction == OverwriteFileAction.Overwrite);
            }
        }

        private void ExportImageAttachments()
        {
            var imageFileNames =
                Document.DocumentPages.Select(p => p.PageData as string).ToList();

            var exportedFileNames = new List<string>();

            // count is the page's position in the whole document, including pages with blank data,
            // so the range refers to document indexes. With FromPageIdx 1 and ToPageIdx 2 over
            // four pages, the second and third pages are kept if their paths are not blank.
            int count = 0;
            foreach (var fileToExport in imageFileNames)
            {
                if (IsInRangeToExport(count) && !string.IsNullOrWhiteSpace(fileToExport))
                {
                    exportedFileNames.Add(fileToExport);
                }
                count++;
            }

            SaveImages(exportedFileNames);
        }

        private void SaveImages(List<string> imageFileNames)
        {
            // Number of selected images, not of document pages.
            int pageCount = imageFileNames.Count;
            int count = 0;
            // Reading ExportFullFileName first runs GetExportFullFileName. That may move a
            // directory from ExportFileName into ExportDirectory and sets the extension, so the
            // values read next are already normalised.
            string outputFileName = ExportFullFileName;
            string outputDirectory = ExportDirectory;
            string outputFile = Path.GetFileNameWithoutExtension(ExportFileName);
            string extension = ExportFileExtention;

            foreach (var imageFileName in imageFileNames)
            {
                count++;

                // A single image keeps the full export name. Several images get numbered names in
                // ExportDirectory; with name scan and extension .png, the second of three is "scan
                // 2 of 3.png".
                if (pageCount > 1)
                {
                    outputFileName = Path.Combine(outputDirectory, $"{outputFile} {count} of {pageCount}");
                    outputFileName = Path.ChangeExtension(outputFileName, extension);
                }

                if (TryResolveFileConflicts(ref outputFileName))
                {
                    // Reached when Skip is stored but this target does not exist yet, so the
                    // resolver returned true. The remaining images are not written.
                    if (OverwriteFileAction == OverwriteFileAction.Skip)
                    {
                        //no need to continue
                        return;
                    }

                    // Each source file is loaded and saved in the format from
                    // ExportImageFormat.GetImageFormat() at quality 100. The loaded image is
                    // disposed after saving.
                    using (var img = ImageImporter.SafeLoadImage(imageFileName))
                    {
                        ImageExporter.SaveToFile(
                           outputFileName,
                           img,
                           ExportImageFormat.GetImageFormat(),
                           100);
                    }
                }
            }
        }

        /// <summary>
        /// Exports the attachments with string-based data.
        /// </summary>
        private void ExportTextBasedAttachments()
        {
            string dataToStream = string.Empty;
            // EConsent data comes from the first DCPage's ElectronicTxConsent converted to text,
            // and other formats take the first page's data as a string. A missing page or a
            // different data type yields null, which lands in the error branch.
            if (Document.DocumentFormat == EDocumentFormat.EConsent)
            {
                var eTxConsent = (Document.DocumentPages.OfType<DCPage>().FirstOrDefault())?.PageData as ElectronicTxConsent;
                
                dataToStream = eTxConsent?.ExportToText();
            }
            else
            {
                dataToStream = Document.DocumentPages.FirstOrDefault()?.PageData as string;
            }

            //We need the output file name right here because we want to create the directories
            if (!string.IsNullOrWhiteSpace(dataToStream))
            {
                string outputFileName = ExportFullFileName;
                if (TryResolveFileConflicts(ref outputFileName))
                {
                    // StreamWriter creates the file or truncates an existing one. After KeepBoth
                    // the name is already unique.
                    using (var writer = new StreamWriter(outputFileName))
                    {
                        writer.Write(dataToStream);
                    }
                }
            }
            else
            {
                //Error saving document to file stream. Cannot retrieve data.
                Console.WriteLine("Error saving document to file stream. Cannot retrieve data.");
            }
        }

        #endregion

        #region Private Methods

        private bool IsInRangeToExport(int pageIdx)
        {
            // Both bounds are inclusive.
            return IsAllPagesSelected || (pageIdx >= FromPageIdx && pageIdx <= ToPageIdx);
        }

        /// <summary>
        /// Normalises the name properties and returns the combined path. With ExportFileName
        /// "C:\out\scan.tif" and ExportFileExtention ".png", it sets ExportDirectory to "C:\out"
        /// and ExportFileName to "scan.png", then returns "C:\out\scan.png".
        /// </summary>
        private string GetExportFullFileName()
        {
            //If there is a directory present in the file name - that means the file name
            //represent full path to the file. In this case we can use this full path to the file
            //forgetting the export directory.
            string impliedDirectoryName = Path.GetDirectoryName(ExportFileName);
            if (!string.IsNullOrWhiteSpace(impliedDirectoryName))
            {
                ExportDirectory = impliedDirectoryName;
            }

            // Blank parts are refilled from the document description and from the format's default
            // extension, the same way the constructor fills them.
            if (string.IsNullOrWhiteSpace(ExportFileName))
            {
                ExportFileName = PathHelper.MakeFileNameLegit(Document.Description, '_', MaxFileNameLength);
            }

            if (string.IsNullOrWhiteSpace(ExportFileExtention))
            {
                ExportFileExtention = GetDefaultExportExtention();
            }

            //Have to make sure that file name doesn't have a directory part.
            ExportFileName = Path.GetFileName(ExportFileName);

            // Path.ChangeExtension replaces any existing extension and adds the leading dot when
            // the extension lacks one.
            ExportFileName = Path.ChangeExtension(ExportFileName, ExportFileExtention);

            return Path.Combine(ExportDirectory, ExportFileName);
        }

        /// <summary>
        /// Returns false after a message box when path equals the restricted directory, compared by
        /// LocalPath and ignoring case. It also returns false when path cannot be parsed as a Uri.
        /// Only an exact match is refused, so a subfolder passes, and with no restriction set any
        /// parsable path passes.
        /// </summary>
        private bool ValidateExportDirectory(string path)
        {
            try
            {
                Uri folder = new Uri(path);
                bool restricted = RestrictedDirectory.Equals(folder.LocalPath, StringComparison.OrdinalIgnoreCase);
                if (restricted)
                {
                    MessageBox.Show("Cannot export to this directory. Please select a different directory.");
                }

                return !restricted;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Decides whether outputFileName may be written, asking the user only when the file exists
        /// and no choice is stored. With no file and Overwrite stored, the result is Undefined and
        /// true, and nothing is deleted. With an existing file and Overwrite stored, the file is
        /// deleted and true is returned. A stored Cancel refuses every file.
        /// </summary>
        private bool TryResolveFileConflicts(ref string outputFileName, Image thumbnail = null)
        {
            // A stored choice other than Cancel is for files that exist already; a new file is written.
            OverwriteFileAction szAction = File.Exists(outputFileName) || OverwriteFileAction == OverwriteFileAction.Cancel ? OverwriteFileAction : OverwriteFileAction.Undefined;

            if (File.Exists(outputFileName) && OverwriteFileAction == OverwriteFileAction.Undefined)
            {
                var form = new OverwriteFileDialog(outputFileName);
                form.FileThumbnail = thumbnail;
                form.ShowDialog();

                szAction = form.UserChoice;

                // Skip is stored even without ApplyForAll. It then covers every later file of this
                // exporter and ends the loop in CopyFilesToDirectory.
                if (form.ApplyForAll || szAction == OverwriteFileAction.Skip)
                {
                    OverwriteFileAction = form.UserChoice;  //Save file action for all subsequent files being saved.
                }
            }

            // Undefined, and any value not listed below, falls through to true, meaning the file
            // is written to outputFileName as it is.
            switch (szAction)
            {
            case OverwriteFileAction.KeepBoth:
                // The ref parameter passes the unique name back to the caller.
                outputFileName = PathHelper.MakeFileNameUnique(outputFileName);
                break;
            case OverwriteFileAction.Overwrite:
                File.Delete(outputFileName);
                break;
            case OverwriteFileAction.Cancel:
            case OverwriteFileAction.Leave:
            case OverwriteFileAction.Skip:
                // These choices write nothing for this file.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Shows a save dialog seeded with the current directory and name. It repeats while the
        /// user confirms a restricted or unparsable directory. On OK it stores the chosen format,
        /// name, extension and directory, and it returns whether OK was chosen.
        /// </summary>
        private bool LaunchFolderSelectionDialog()
        {
            SaveFileDialog dlg = new SaveFileDialog();

            FileDialogFilterOptions officeFormat = FileDialogFilterOptions.Default;
         

            // Set dialog box options
            dlg.Title = "Export Document As";
            dlg.ValidateNames = true;
            dlg.InitialDirectory = ExportDirectory;
            dlg.FileName = Path.GetFileNameWithoutExtension(ExportFileName);
            // Office documents whose original extension is .docx, .xlsx or .pptx, compared
            // ignoring case, get the Office2007 filters. Other Office documents get Office97_2003.
            // Non-Office formats keep Default.
            if (DocumentExtensionHelper.IsMSOfficeFormat(Document.DocumentFormat))
            {
                if (OriginalFileExtention.Equals(".docx",  StringComparison.OrdinalIgnoreCase)||
                   OriginalFileExtention.Equals(".xlsx",  StringComparison.OrdinalIgnoreCase)||
                   OriginalFileExtention.Equals(".pptx",  StringComparison.OrdinalIgnoreCase))

                {
                    officeFormat = FileDialogFilterOptions.Office2007;
                }
                else
                {
                    officeFormat = FileDialogFilterOptions.Office97_2003;
                }
            }
          
            dlg.Filter = DocumentExtensionHelper.GetFileDialogFilterString(Document.DocumentFormat, officeFormat);
            dlg.AddExtension = true;
            // Existing files are handled after the dialog closes, by TryResolveFileConflicts and
            // its overwrite dialog.
            dlg.OverwritePrompt = false;

            DialogResult result = DialogResult.Abort;
            bool isExportPermitted = false;
            do
            {
                //Display the dialog box until a permitted directory is chosen or the user cancels
                result = dlg.ShowDialog();
                // The check also runs after Cancel, but the loop condition then ends the loop
                // because result is not OK.
                isExportPermitted = ValidateExportDirectory(Path.GetDirectoryName(dlg.FileName));
            } while (result == DialogResult.OK && !isExportPermitted);

            if (result == DialogResult.OK)
            {
                // FilterIndex is 1-based: 1, 2 and 3 map to Bmp, Jpeg and Png for any document
                // format, and other indexes leave ExportImageFormat unchanged.
                if (dlg.FilterIndex == 1)
                {
                    ExportImageFormat = EImageExportFormat.Bmp;
                }
                else if (dlg.FilterIndex == 2)
                {
                    ExportImageFormat = EImageExportFormat.Jpeg;
                }
                else if (dlg.FilterIndex == 3)
                {
                    ExportImageFormat = EImageExportFormat.Png;
                }

                // dlg.FileName is a full path. ExportFileName keeps it whole here, and
                // GetExportFullFileName later moves the directory part into ExportDirectory.
                ExportFileName = dlg.FileName;
                ExportFileExtention = Path.GetExtension(dlg.FileName);
                ExportDirectory = Path.GetDirectoryName(ExportFileName);
            }

            return (result == DialogResult.OK);
        }



        /// <summary>
        /// Image documents take the extension for ExportImageFormat. Word, Excel, PowerPoint and
        /// RTF keep the original file's extension. Other formats use DocumentExtensionHelper's
        /// default for the format.
        /// </summary>
        private string GetDefaultExportExtention()
        {
            string extention = string.Empty;
            switch (Document.DocumentFormat)
            {
            case EDocumentFormat.Image:
                extention = ImageExportFormatExtensionHelper.GetFileExtension(ExportImageFormat);
                break;

            case EDocumentFormat.Word:
            case EDocumentFormat.Excel:
            case EDocumentFormat.PowerPoint:
            case EDocumentFormat.RTF:
                extention = OriginalFileExtention;
                break;

            default:
                extention = DocumentExtensionHelper.GetDefaultExtension(Document.DocumentFormat);
                break;
            }

            return extention;
        }

        #endregion
    }
}

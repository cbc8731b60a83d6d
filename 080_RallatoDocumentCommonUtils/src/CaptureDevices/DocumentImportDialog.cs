/*
 * Shows a Windows open-file dialog for importing files, builds its filter from
 * EImportableFileTypes flags, and remembers the folder and filter index in RegFuncs app settings
 * under "DocCenter". GetFileList does the dialog work; GetImages calls it with the image flag and
 * loads each chosen file with Image.FromFile, and the two public image methods wrap GetImages for
 * single or multiple selection. The settings keys append the enum's ToString to "ImportPath" and
 * "ImportIndex", so each distinct type value keeps its own folder and filter index.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Rallato.Shared.Nondb;
using System.Drawing.Imaging;

namespace Rallato.Document.CommonUtils.CaptureDevices
{
    /// <summary>
    /// Shows the open file dialog used to import documents and images, remembering the last folder and filter.
    /// </summary>
    internal static class DocumentImportDialog
    {

        public static List<System.Drawing.Image> GetMultipleImages()
        {
            // A cancelled dialog gives an empty list, while a load failure on any file gives null,
            // so callers must handle both.
            return GetImages( true );
        }

        public static Image GetSingleImage()
        {
            // With multiselect off at most one file comes back; null here covers both a cancelled
            // dialog and a file that failed to load.
            List<System.Drawing.Image> images = GetImages( false );
            if (images != null && images.Count > 0)
                return images[0];
            return null;    
        }

        private static List<System.Drawing.Image> GetImages(bool allowMultiSelect)
        {
            try
            {
                // If any file throws while loading, the images already loaded in this list are not
                // returned; the catch below leads to null.
                List<Image> acquiredImages = new List<Image>();
                foreach (string file in GetFileList( EImportableFileTypes.ImageFormats, allowMultiSelect ))
                {
                    // Empty names are skipped rather than passed to Image.FromFile.
                    if (file.Length > 0)
                        acquiredImages.Add( Image.FromFile( file ) );
                }
                return acquiredImages;
            }
            catch (Exception e)
            {
                // The error is shown to the user and written to the console, then control falls
                // through to return null.
                MessageBox.Show( "Unable To Load Image" );
                Console.WriteLine( "[E]Error importing image: " + e.Message );
            }
            return null;
        }

        /// <summary>
        /// Lets the user pick files of the given types and returns the selected file names,
        /// or an empty array if the dialog was cancelled.
        /// </summary>
        public static string[] GetFileList(EImportableFileTypes etype, bool allowMultiSelect )
        {
            OpenFileDialog dlgImport = new OpenFileDialog();
            // The last folder used for this type value is read back; when nothing has been saved,
            // the user's Personal folder is used.
            dlgImport.InitialDirectory = RegFuncs.GetAppSettingsString( "DocCenter", "ImportPath" + etype.ToString(), Environment.GetFolderPath(Environment.SpecialFolder.Personal) );
            dlgImport.Multiselect = allowMultiSelect;
            dlgImport.Filter = GetFilterString( etype );
            dlgImport.FilterIndex = (int)RegFuncs.GetAppSettingsInt( "DocCenter", "ImportIndex" + etype.ToString(), 0 );
            // RestoreDirectory resets the process's current directory after the dialog closes, so
            // only the saved setting carries the folder to the next call.
            dlgImport.RestoreDirectory = true;
            dlgImport.Title = "Import";
            dlgImport.CheckFileExists = true;
            dlgImport.CheckPathExists = true;
            dlgImport.SupportMultiDottedExtensions = true;

            // Folder and filter index are saved only when the user confirms; a cancel leaves the
            // stored settings unchanged.
            if (dlgImport.ShowDialog() == DialogResult.OK)
            {
                if (dlgImport.FileNames.Length != 0)
                {
                    // Only the folder of the first selected file is stored.
                    string dirname = Path.GetDirectoryName( dlgImport.FileNames[0] );
                    RegFuncs.WriteAppSettings( "DocCenter", "ImportPath" + etype.ToString(), dirname );
                }
                // The filter index is saved even when no file names are returned.
                RegFuncs.WriteAppSettings( "DocCenter", "ImportIndex" + etype.ToString(), dlgImport.FilterIndex );
                return dlgImport.FileNames;
            }
            else
                return new string[0];
        }

        /// <summary>
        /// Builds the open file dialog filter string for the given file types
        /// </summary>
        private static string GetFilterString(EImportableFileTypes etype)
        {
            string filter = String.Empty;
            string entire = String.Empty;
            string wildcards = String.Empty;

            // Text and image groups require every bit of their flag to be set, while the OLE group
            // below is matched when any of its bits is present.
            if ((etype & EImportableFileTypes.SimpleTextFormats) == EImportableFileTypes.SimpleTextFormats)
            {
                filter += "Text Files(*.txt,*.rtf)|*.txt;*.rtf|";
                filter += "Plain Text(*.txt)|*.txt|";
                filter += "Rich Text (*.rtf)|*.rtf|";
                entire += "Text Files,";
                wildcards += "*.txt;*.rtf;";
            }

            if ((etype & EImportableFileTypes.ImageFormats) == EImportableFileTypes.ImageFormats)
            {
                filter += "Image Files(BMP, TIF, JPG, PNG)|*.bmp; *.gif; *.tif; *.jpg; *.png;*.bmp;*.dib;*.gif;*.tiff;*.JPEG;*.JPG;*.JPE;*.JFIF;*.png|";
                filter += "Bitmap (*.bmp,*.dib)|*.bmp;*.dib|";
                filter += "GIF (*.GIF)|*.gif|";
                filter += "TIFF (*.TIF,*.TIFF)|*.tif; *.tiff;|";
                filter += "JPEG (*.JPEG;*.JPG;*.JPE;*.JFIF)|*.JPEG;*.JPG;*.JPE;*.JFIF|";
                filter += "PNG (*.PNG)|*.png|";
                entire += "Image Files,";
                wildcards += "*.bmp; *.gif; *.tif; *.jpg; *.png;*.bmp;*.dib;*.gif;*.tiff;*.JPEG;*.JPG;*.JPE;*.JFIF;*.png;";
            }

            if ((etype & EImportableFileTypes.OLEDocumentTypes) != EImportableFileTypes.None)
            {
                filter += "OLE files (Pdf, Word, Excel, PowerPoint)|*.pdf;*.doc;*.docx;*.xls;*.xlsx;*.ppt|";
                filter += "Adobe Acrobat (*.pdf)|*.pdf|";
                filter += "Microsoft Word (*.doc, *.docx)|*.doc;*.docx|";
                filter += "Microsoft Excel (*.xls, *.xlsx)|*.xls;*.xlsx|";
                // This last OLE entry has no trailing pipe, unlike the other groups, which is why
                // the final trim checks EndsWith first.
                filter += "Microsoft PowerPoint (*.ppt)|*.ppt";

                entire += "OLE Files,";
                wildcards += "*.pdf;*.doc;*.docx;*.xls;*.xlsx;*.ppt;";
            }

            // Removes the trailing comma and semicolon. At least one group must match: with none,
            // entire is empty and Substring(0, -1) throws ArgumentOutOfRangeException.
            entire = entire.Substring( 0, entire.Length - 1 );
            wildcards = wildcards.Substring( 0, wildcards.Length - 1 );
            if (filter.EndsWith( "|" ))
                filter = filter.Substring( 0, filter.Length - 1 );

            // The combined entry is placed first; for ImageFormats alone the result begins "All
            // Supported(Image Files)|*.bmp; ...;*.png|Image Files(BMP, TIF, JPG, PNG)|...".
            return "All Supported(" + entire + ")|" + wildcards + "|" + filter;
        }

    }   // class DocumentImportDialog
}

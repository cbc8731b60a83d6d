/*
 * Treats the Windows clipboard as a capture device. IsEnabled reports whether the current contents
 * can be acquired, and DoDeviceAcquire turns them into CapturedDocument objects for the
 * DocumentsAcquired handler. Both read the clipboard afresh on each call and share the
 * RestrictAcqusitionToImageType and AllowMultipleSelection settings, which decide whether text and
 * non-image files count and how many dropped files are taken. When documents are built, a file
 * drop list takes precedence over bitmap or text data.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;
using System.Windows.Forms;
using Rallato.Common.Documents;
using Rallato.Common.Security;
using Infragistics.Win.UltraWinToolbars;
using Rallato.Shared.Nondb;
using Rallato.Shared.Legacy;

namespace Rallato.Document.CommonUtils.CaptureDevices
{
    /// <summary>
    /// I'm thinking this falls into an odd models. Its a toolbar item, but does not have children
    /// like teh scanners. It also uses the Cliboard as its device.
    /// </summary>
    public class ClipboardCapture :  ICaptureDevice
    {
		#region intialization/contruction
        public  ClipboardCapture()
        {
            RestrictAcqusitionToImageType = true;
            // Defaults to images only; -1 is the value DoDeviceAcquire treats as "no rights
            // check".
            CheckRightRestriction = (EPermission)(-1);
        }
		#endregion

		#region events

        public event DocumentsAcquired DocumentsAcquiredHandler;

        #endregion

		#region properties

        public string DeviceName
        {
            get
            {
                return "Paste From Clipboard";
            }
        }

        public string MenuDescription
        {
            get
            {
                return "Paste From &Clipboard";
            }
        }

        public bool RestrictAcqusitionToImageType { get; set; }


        /// <summary>
        /// Checks run in this order. With single selection, more than one dropped file disables the
        /// device. Then bitmap data enables it. Then text enables it only without the image
        /// restriction. Last, a file drop list is scanned file by file.
        /// </summary>
        public bool IsEnabled
        {

            get
            {

                //Get access to the clipboards data
                bool couldUse = false;
                IDataObject iData = Clipboard.GetDataObject();

                if (!AllowMultipleSelection)
                {
                    if (Clipboard.GetFileDropList().Count > 1)
                    {
                        return false;
                    }
                }

                // Determines whether the Clipboard format matches any of the IDataObject
                // interface methods.
                if (iData.GetDataPresent(DataFormats.Bitmap))
                {
                    couldUse = true;
                }
                else if (iData.GetDataPresent(DataFormats.Text))
                {
                    if (RestrictAcqusitionToImageType)
                    {
                        couldUse = false;
                    }
                    else if (Clipboard.ContainsText(TextDataFormat.Rtf)
                        || Clipboard.ContainsText(TextDataFormat.Html)
                        || Clipboard.ContainsText(TextDataFormat.CommaSeparatedValue)
                        || Clipboard.ContainsText(TextDataFormat.UnicodeText)
                        || Clipboard.ContainsText(TextDataFormat.Text)
                        )
                    {
                        couldUse = true;
                    }
                }
                else if (iData.GetDataPresent(DataFormats.FileDrop))
                {
                    //Assume all the files are the same
                    StringCollection sc = Clipboard.GetFileDropList();
                    if (sc.Count > 0)
                    {
                        EDocumentFormat docFormat;
                        // An unsupported file sets false and stops the scan, while a supported
                        // non-image file under the image restriction leaves the result as it was.
                        // For example, under the restriction an image followed by a Word file
                        // gives true, but a Word file alone gives false.
                        foreach (string file in sc)
                        {
                            docFormat = FromFileCapture.GetDocumentFormat(file);

                            // We accept the following
                            if (docFormat == EDocumentFormat.Image)
                            {
                                couldUse = true;
                            }
                            else if (docFormat == EDocumentFormat.HTML || docFormat == EDocumentFormat.RTF ||
                                docFormat == EDocumentFormat.XML || docFormat == EDocumentFormat.Text ||
                                docFormat == EDocumentFormat.PowerPoint || docFormat == EDocumentFormat.Excel ||
                                docFormat == EDocumentFormat.PDF || docFormat == EDocumentFormat.Word)
                            {
                                if (!RestrictAcqusitionToImageType)
                                {
                                    couldUse = true;        
                                }
                            }   
                            else
                            {
                                couldUse = false; //We dont support the file selected for scanning
                                break;
                            }
                        }
                    }
                }

                return couldUse;
            }
        }
        #endregion

		#region Public Methods
        public void DoDeviceAcquire()
        {
            // Documents are built only when a handler is attached and CheckRightRestriction is
            // either -1 or passes Password.CheckRights.
            if ( DocumentsAcquiredHandler != null )
            {
                //Check right restriction
				if ((CheckRightRestriction == (EPermission)(-1)) || Password.CheckRights(CheckRightRestriction, 0))
				{
					DocumentsAcquiredHandler(this.DeviceName, BuildCapturedDocumentList());
				}
            }
        }
		#endregion

        /// <summary>
        /// This method can return
        /// Text
        /// Images
        /// OLE 
        /// </summary>
        /// <returns></returns>
        private List<CapturedDocument> BuildCapturedDocumentList()
        {

			// A non-empty file drop list is used on its own, and the data object is read only when
			// that list is empty. The result may be empty and is passed to the handler as it is.
			List<CapturedDocument> docs = new List<CapturedDocument>();

			//Assume all the files are the same
			StringCollection sc = Clipboard.GetFileDropList();
			if (sc.Count > 0)
			{
                // Files become file-pointer documents, and non-image files are skipped under the
                // image restriction. With single selection the loop stops after the first file
                // even if that file was skipped, so a Word file listed first yields an empty list.
                foreach (string file in sc)
                {
                    EDocumentFormat docFormat = FromFileCapture.GetDocumentFormat(file);

                    // Under the image restriction only image files are added.
                    if (RestrictAcqusitionToImageType && docFormat == EDocumentFormat.Image)
                    {
                        docs.Add(new CapturedDocument(file, docFormat, ECapturedObjectDataFormat.DocumentFormatIsAFilePointer));
                    }
                    else if (!RestrictAcqusitionToImageType)
                    {
                        docs.Add(new CapturedDocument( file, docFormat, ECapturedObjectDataFormat.DocumentFormatIsAFilePointer));
                    }

                    // Only get the first item on the list if not allowing multiple selections
                    if (!AllowMultipleSelection)
                        break;
                }
			}
			else
			{

            IDataObject iData = Clipboard.GetDataObject();
                string[] formats = iData.GetFormats();

            if (iData.GetDataPresent(DataFormats.Bitmap))
            {
                // The bitmap object itself is handed over, not a file path.
                docs.Add(new CapturedDocument(iData.GetData(DataFormats.Bitmap), EDocumentFormat.Image, ECapturedObjectDataFormat.DataFormatIsActualObject));
                }
                else if (!RestrictAcqusitionToImageType && iData.GetDataPresent(DataFormats.Text))
                {
                    // Just grab some text from the clipboard any will be given preference

                    if (Clipboard.ContainsText(TextDataFormat.Rtf))
                    {
                        // Text formats are tried in the order RTF, HTML, CSV, Unicode, plain text,
                        // and only the first one present is added. CSV and both plain-text formats
                        // all become Text documents.
                        docs.Add(new CapturedDocument(Clipboard.GetText(TextDataFormat.Rtf), EDocumentFormat.RTF, ECapturedObjectDataFormat.DataFormatIsActualObject));
                    }
                    else if (Clipboard.ContainsText(TextDataFormat.Html))
                    {
                        byte[] htmlBytes = HtmlFromIDataObject.GetHtml(Clipboard.GetDataObject());
                        if (htmlBytes != null)
                        {
                            string html = System.Text.Encoding.UTF8.GetString(htmlBytes);
                            // The bytes are decoded as UTF-8, and everything before the first
                            // <html> tag, matched case-insensitively, is dropped. Without the tag
                            // the whole string is kept, and null bytes add nothing.
                            int idx = html.IndexOf("<html>", StringComparison.CurrentCultureIgnoreCase);
                            if (idx != -1)
                            {
                                html = html.Substring(idx);
                            }
                            docs.Add(new CapturedDocument(html, EDocumentFormat.HTML, ECapturedObjectDataFormat.DataFormatIsActualObject));
                        }
                    }
                    else if (Clipboard.ContainsText(TextDataFormat.CommaSeparatedValue))
                    {
                        docs.Add(new CapturedDocument(Clipboard.GetText(TextDataFormat.CommaSeparatedValue), EDocumentFormat.Text, ECapturedObjectDataFormat.DataFormatIsActualObject));
                    }
                    else if (Clipboard.ContainsText(TextDataFormat.UnicodeText))
                    {
                        docs.Add(new CapturedDocument(Clipboard.GetText(TextDataFormat.UnicodeText), EDocumentFormat.Text, ECapturedObjectDataFormat.DataFormatIsActualObject));
                }
                    else if (Clipboard.ContainsText(TextDataFormat.Text))
                {
                        docs.Add(new CapturedDocument(Clipboard.GetText(TextDataFormat.Text), EDocumentFormat.Text, ECapturedObjectDataFormat.DataFormatIsActualObject));
					}
				}
			}
			return docs;
        }


        #region ICaptureDevice Members

        public EPermission CheckRightRestriction { get; set; }

        /// <summary>
        /// IsEnabled and BuildCapturedDocumentList both read this flag to limit a file drop to one
        /// file.
        /// </summary>
        public bool AllowMultipleSelection { get; set; }

        public bool ShowDeviceDefaultInUI { get; set; }

        #endregion
    }
}

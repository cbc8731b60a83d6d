/*
 * Extension methods that translate document formats, image orientations and attachment entity
 * types to and from strings. GetDefaultExtension and GetFormatFromExtension map formats to file
 * extensions and back. StringValue and Parse convert orientations to display text and back, and
 * GetWaterMarkString gives a one-letter orientation mark. GetFileDialogFilterString builds file
 * dialog filter text. Each method is a switch with a fallback value for inputs it does not list,
 * so none of them throws on an unknown enum value.
 */
namespace Rallato.Common.Documents
{
    public static class DocumentExtensionHelper
    {
        /// <summary>
        /// Maps each format to one extension with its leading dot, always using the older Office
        /// extension (".doc", ".xls", ".ppt") for the Office formats.
        /// </summary>
        public static string GetDefaultExtension(this EDocumentFormat format)
        {
            string strResult = null;
            switch (format)
            {
                case EDocumentFormat.Image:
                    strResult = ".png";
                    break;
                case EDocumentFormat.PDF:
                    strResult = ".pdf";
                    break;
                case EDocumentFormat.Word:
                    strResult = ".doc";
                    break;
                case EDocumentFormat.Excel:
                    strResult = ".xls";
                    break;
                case EDocumentFormat.PowerPoint:
                    strResult = ".ppt";
                    break;
                case EDocumentFormat.Text:
                    strResult = ".txt";
                    break;
                case EDocumentFormat.RTF:
                    strResult = ".rtf";
                    break;
                case EDocumentFormat.XML:
                    strResult = ".xml";
                    break;
                case EDocumentFormat.HTML:
                    strResult = ".htm";
                    break;
                // EConsent shares the .txt extension with Text, so reading the extension back
                // gives Text, not EConsent.
                case EDocumentFormat.EConsent:
                    strResult = ".txt";
                    break;
                // Undefined and every unlisted format get ".dcp", which GetFormatFromExtension
                // maps back to Undefined.
                default:
                    strResult = ".dcp";
                    break;
            }
            return strResult;
        }
        /// <summary>
        /// An extension method on string, called as ".pdf".GetFormatFromExtension().
        /// </summary>
        public static EDocumentFormat GetFormatFromExtension(this string extension)
        {
            // A null extension is treated as unknown rather than throwing.
            if (extension == null)
                return EDocumentFormat.Undefined;
            // The comparison ignores case but needs the leading dot: ".Jpeg" gives Image, while
            // "pdf" without a dot gives Undefined. GetDefaultExtension(Word) returns ".doc", which
            // maps back to Word.
            switch (extension.ToUpper())
            {
                // Ten raster image extensions all map to the single Image format, so the specific
                // image type is not kept.
                case ".BMP":
                case ".GIF":
                case ".PNG":
                case ".JPG":
                case ".JPEG":
                case ".TIF":
                case ".TIFF":
                case ".JPE":
                case ".JFIF":
                case ".DIB":
                    return EDocumentFormat.Image;

                case ".PDF":
                    return EDocumentFormat.PDF;

                case ".DOC":
                case ".DOCX":
                    return EDocumentFormat.Word;

                // Both the old and new Office extensions map to the same format, so ".pptx" and
                // ".ppt" both give PowerPoint.
                case ".PPT":
                case ".PPTX":
                    return EDocumentFormat.PowerPoint;

                case ".XLS":
                case ".XLSX":
                    return EDocumentFormat.Excel;

                case ".TXT":
                    return EDocumentFormat.Text;

                case ".RTF":
                    return EDocumentFormat.RTF;

                case ".XML":
                    return EDocumentFormat.XML;

                case ".HTM":
                case ".HTML":
                    return EDocumentFormat.HTML;

                default:
                    return EDocumentFormat.Undefined;
            }
        }

        public static string StringValue(this EImageOrientation eOrientation)
        {
            switch (eOrientation)
            {
                // No_Orientation and None are separate values with distinct texts, "No
                // Orientation" and "<None>".
                case EImageOrientation.No_Orientation:
                    return "No Orientation";
                case EImageOrientation.None:
                    return "<None>";
                case EImageOrientation.Left:
                    return "Left Side of Mouth";
                case EImageOrientation.Right:
                    return "Right Side of Mouth";
                case EImageOrientation.EntireMouth:
                    return "Entire Mouth";
                case EImageOrientation.Inner:
                    return "Inner";
                case EImageOrientation.Outer:
                    return "Outer";
                case EImageOrientation.Vertical:
                    return "Vertical";
                case EImageOrientation.Horizontal:
                    return "Horizontal";
                case EImageOrientation.VerticalMirrored:
                    return "Vertical Mirrored";
                case EImageOrientation.HorizontalMirrored:
                    return "Horizontal Mirrored";
                case EImageOrientation.Rotate180:
                    return "Rotate 180";
                case EImageOrientation.Rotate90:
                    return "Rotate 90";
                case EImageOrientation.Rotate270:
                    return "Rotate 270";
            }
            // Unlisted orientations fall back to the same text as No_Orientation.
            return "No Orientation";
        }

        /// <summary>
        /// The inverse of StringValue, matching exact, case-sensitive text only. "No Orientation"
        /// has no case of its own but reaches No_Orientation through the fallback, so each
        /// orientation listed in StringValue parses back to itself, while "left side of mouth"
        /// gives No_Orientation.
        /// </summary>
        public static EImageOrientation Parse(this string parseMe)
        {
            switch (parseMe)
            {
                case "<None>":
                    return EImageOrientation.None;
                case "Left Side of Mouth":
                    return EImageOrientation.Left;
                case "Right Side of Mouth":
                    return EImageOrientation.Right;
                case "Entire Mouth":
                    return EImageOrientation.EntireMouth;
                case "Inner":
                    return EImageOrientation.Inner;
                case "Outer":
                    return EImageOrientation.Outer;
                case "Vertical":
                    return EImageOrientation.Vertical;
                case "Horizontal":
                    return EImageOrientation.Horizontal;
                case "Vertical Mirrored":
                    return EImageOrientation.VerticalMirrored;
                case "Horizontal Mirrored":
                    return EImageOrientation.HorizontalMirrored;
                case "Rotate 180":
                    return EImageOrientation.Rotate180;
                case "Rotate 90":
                    return EImageOrientation.Rotate90;
                case "Rotate 270":
                    return EImageOrientation.Rotate270;
            }
            return EImageOrientation.No_Orientation;
        }

        /// <summary>
        /// Only the five mouth-side orientations get a letter. All others, including the rotations
        /// and mirrorings, return null, so callers must check the result before using it.
        /// </summary>
        public static string GetWaterMarkString(this EImageOrientation eOrientation)
        {
            switch (eOrientation)
            {
                case EImageOrientation.Left:
                    return "L";
                case EImageOrientation.Right:
                    return "R";
                case EImageOrientation.EntireMouth:
                    return "M";
                case EImageOrientation.Inner:
                    return "I";
                case EImageOrientation.Outer:
                    return "O";
            }
            return null;
        }

        /// <summary>
        /// Display names for the eight listed entity types, with any other value giving
        /// "Undefined".
        /// </summary>
        public static string StringValue(this EAttachmentEntityType eAEType)
        {
            switch (eAEType)
            {
                case EAttachmentEntityType.Patient:
                    return "Patient";
                case EAttachmentEntityType.Provider:
                    return "Provider";
                case EAttachmentEntityType.Employer:
                    return "Employer";
                case EAttachmentEntityType.DentalCarrier:
                    return "Dental Insurance Carrier";
                case EAttachmentEntityType.MedicalCarrier:
                    return "Medical Insurance Carrier";
                case EAttachmentEntityType.ByReferral:
                    return "Referred By";
                case EAttachmentEntityType.ToReferral:
                    return "Referred To";
                case EAttachmentEntityType.Unfiled:
                    return "Unfiled Documents";
            }
            return "Undefined";
        }

        /// <summary>
        /// Returns text in the Windows file dialog Filter format: label and pattern pairs separated
        /// by "|", with several patterns in one entry joined by ";". The options only change the
        /// Word, Excel and PowerPoint cases: Office97_2003 keeps the old extension, Office2007 the
        /// new one, and Default or any other value offers both.
        /// </summary>
        public static string GetFileDialogFilterString(this EDocumentFormat format,
            FileDialogFilterOptions options = FileDialogFilterOptions.Default)
        {
            switch (format)
            {
                case EDocumentFormat.Image:
                    // Three separate entries, so the dialog lists bitmap, JPEG and PNG as distinct
                    // choices, with no single entry covering all images.
                    return $"Windows(*.bmp) |*.bmp| JPEG files(*.jpg) |*.jpg| PNG files (*.png) |*.png";

                case EDocumentFormat.PDF:
                    return $"PDF (*.pdf) |*.pdf";

                case EDocumentFormat.Word:
                    switch (options)
                    {
                        case FileDialogFilterOptions.Office97_2003:
                            return $"Word 97-2003 Document(*.doc) |*.doc";

                        case FileDialogFilterOptions.Office2007:
                            return $"Word Document(*.docx) |*.docx";

                        // The Default label says both the old and new extensions, and the pattern
                        // matches both, for example "*.doc" and "*.docx".
                        case FileDialogFilterOptions.Default:
                        default:
                            return $"Word Document(*.doc, *.docx) |*.doc;*.docx";
                    }

                case EDocumentFormat.Excel:
                    switch (options)
                    {
                        case FileDialogFilterOptions.Office97_2003:
                            return $"Excel 97-2003 Document(*.xls) |*.xls";

                        case FileDialogFilterOptions.Office2007:
                            return $"Excel Document(*.xlsx) |*.xlsx";

                        case FileDialogFilterOptions.Default:
                        default:
                            return $"Excel Document(*.xls, *.xlsx) |*.xls;*.xlsx";
                    }

                case EDocumentFormat.PowerPoint:
                    switch (options)
                    {
                        case FileDialogFilterOptions.Office97_2003:
                            return $"Microsoft 97-2003 PowerPoint(*.ppt) |*.ppt";

                        case FileDialogFilterOptions.Office2007:
                            return $"Microsoft PowerPoint(*.pptx) |*.pptx";

                        case FileDialogFilterOptions.Default:
                        default:
                            return $"PowerPoint Document(*.ppt, *.pptx) |*.ppt;*.pptx";
                    }

                case EDocumentFormat.Text:
                    return $"Plain Text (*.txt) |*.txt";

                case EDocumentFormat.RTF:
                    return $"Rich Text Format (*.rtf) |*.rtf";

                case EDocumentFormat.XML:
                    return $"XML Document (*.xml) |*.xml";

                case EDocumentFormat.HTML:
                    return $"Web Page (*.htm, *.html) |*.htm";
            }

            // EConsent, Undefined and any other unlisted format give an empty string, which
            // callers can test before assigning the filter.
            return string.Empty;
        }
        public static bool IsImageFormat(this EDocumentFormat format)
        {
            return format == EDocumentFormat.Image;
        }

        /// <summary>
        /// Word, Excel and PowerPoint count as Office formats; PDF, RTF and Text do not.
        /// </summary>
        public static bool IsMSOfficeFormat(this EDocumentFormat format)
        {
            return format == EDocumentFormat.Word
                || format == EDocumentFormat.Excel
                   || format == EDocumentFormat.PowerPoint;
        }
    }
}

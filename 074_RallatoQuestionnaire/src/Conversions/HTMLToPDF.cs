/*
 * Renders the web page at a given URL into PDF bytes with EvoPdf's HtmlToPdfConverter, driven by
 * the settings in a serializable HTMLToPDFObject. Convert accepts only absolute http or https
 * URLs. It then builds a fresh converter, turns the PAPER_SIZE value into a name with getPaperSize
 * and that name into a PdfPageSize by reflection, and converts inch margins to points. It picks
 * print or screen CSS media and can add a page-number footer before fetching and converting the
 * page. GetInstance hands out one shared instance, created under a lock on first use, and Convert
 * keeps no state on it between calls.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;
using EvoPdf;

namespace Rallato.Questionnaire.Conversions
{
    public class HTMLToPDF : IDisposable
    {
        /// <summary>
        /// Locked only while GetInstance creates the shared instance; Convert takes no lock.
        /// </summary>
        static object _SyncRoot = new Object();

        /// <summary>
        /// Points per inch: margins arrive in inches and are multiplied by this, so the default of
        /// 0.25 becomes 18 points.
        /// </summary>
        static int DOTS_PER_INCH = 72;

        /// <summary>
        /// DataContractJsonSerializer, used in QuestionnaireToJSON, writes and reads only the
        /// [DataMember] properties, and the nested enums travel as their integer values.
        /// </summary>
        [DataContract]
        public class HTMLToPDFObject
        {
            public enum PAGE_NUM_ALIGNMENT
            {
                Left,
                Center,
                Right
            }
            public enum PRINT_TYPE
            {
                WITH_RESPONSES,
                PATIENT_ONLY,
                BLANK
            }
            /// <summary>
            /// Declaration order fixes the integers stored in JSON (A0 is 0, B10 is 12, Letter is
            /// 28), so adding or reordering members changes what saved requests mean.
            /// </summary>
            public enum PAPER_SIZE
            {
                A0,
                A1,
                A2,
                A3,
                A4,
                A5,
                A6,
                A7,
                A8,
                A9,
                B0,
                B1,
                B10,
                B2,
                B3,
                B4,
                B5,
                B6,
                B7,
                B8,
                B9,
                C5E,
                Comm10E,
                DLE,
                Executive,
                Folio,
                Ledger,
                Legal,
                Letter,
                Tabloid
            }

            /// <summary>
            /// These defaults hold only for objects made with new. DataContractJsonSerializer does
            /// not run this constructor, so members missing from incoming JSON keep their type
            /// defaults, for example PaperSize A0, margins 0 and ShowPageNumbers false.
            /// </summary>
            public HTMLToPDFObject()
            {
                ShowInPrintFormat = true;
                PaperSize = PAPER_SIZE.Letter;
                FontSize = FONT_SIZES.SMALL;
                LeftMargin = 0.25f;
                RightMargin = 0.25f;
                TopMargin = 0.25f;
                BottomMargin = 0.25f;
                PrintType = PRINT_TYPE.WITH_RESPONSES;
                ShowPageNumbers = true;
                PageNumAlignment = PAGE_NUM_ALIGNMENT.Center;
            }

            [DataMember]
            public string URL
            {
                get;
                set;
            }

            [DataMember]
            public bool ShowInPrintFormat
            {
                get;
                set;
            }
            [DataMember]
            public bool ShowPageNumbers
            {
                get;
                set;
            }
            [DataMember]
            public PAGE_NUM_ALIGNMENT PageNumAlignment
            {
                get;
                set;
            }
            [DataMember]
            public PAPER_SIZE PaperSize
            {
                get;
                set;
            }
            [DataMember]
            public FONT_SIZES FontSize
            {
                get;
                set;
            }
            [DataMember]
            public float LeftMargin
            {
                get;
                set;
            }
            [DataMember]
            public float RightMargin
            {
                get;
                set;
            }
            [DataMember]
            public float TopMargin
            {
                get;
                set;
            }
            [DataMember]
            public float BottomMargin
            {
                get;
                set;
            }
            [DataMember]
            public PRINT_TYPE PrintType
            {
                get;
                set;
            }

            /// <summary>
            /// Returns the member's name as text. Letter has no case of its own and comes from
            /// default, as does any undefined integer value.
            /// </summary>
            public string getPaperSize()
            {
                switch (PaperSize)
                {
                    case PAPER_SIZE.Legal:
                        return "Legal";
                    case PAPER_SIZE.A0:
                        return "A0";
                    case PAPER_SIZE.A1:
                        return "A1";
                    case PAPER_SIZE.A2:
                        return "A2";
                    case PAPER_SIZE.A3:
                        return "A3";
                    case PAPER_SIZE.A4:
                        return "A4";
                    case PAPER_SIZE.A5:
                        return "A5";
                    case PAPER_SIZE.A6:
                        return "A6";
                    case PAPER_SIZE.A7:
                        return "A7";
                    case PAPER_SIZE.A8:
                        return "A8";
                    case PAPER_SIZE.A9:
                        return "A9";
                    case PAPER_SIZE.B0:
                        return "B0";
                    case PAPER_SIZE.B1:
                        return "B1";
                    case PAPER_SIZE.B10:
                        return "B10";
                    case PAPER_SIZE.B2:
                        return "B2";
                    case PAPER_SIZE.B3:
                        return "B3";
                    case PAPER_SIZE.B4:
                        return "B4";
                    case PAPER_SIZE.B5:
                        return "B5";
                    case PAPER_SIZE.B6:
                        return "B6";
                    case PAPER_SIZE.B7:
                        return "B7";
                    case PAPER_SIZE.B8:
                        return "B8";
                    case PAPER_SIZE.B9:
                        return "B9";
                    case PAPER_SIZE.C5E:
                        return "C5E";
                    case PAPER_SIZE.Comm10E:
                        return "Comm10E";
                    case PAPER_SIZE.DLE:
                        return "DLE";
                    case PAPER_SIZE.Executive:
                        return "Executive";
                    case PAPER_SIZE.Folio:
                        return "Folio";
                    case PAPER_SIZE.Ledger:
                        return "Ledger";
                    case PAPER_SIZE.Tabloid:
                        return "Tabloid";
                    default:
                        return "Letter";
                }
            }
            public enum FONT_SIZES
            {
                SMALL,
                MEDIUM,
                LARGE
            }
        }



        /// <summary>
        /// Volatile, so a thread that finds it non-null outside the lock also sees a fully
        /// constructed object.
        /// </summary>
        private static volatile HTMLToPDF _Instance;

        /// <summary>
        /// Double-checked: the outer test avoids locking once the instance exists. The inner test
        /// stops a thread that waited on the lock from creating a second instance.
        /// </summary>
        public static HTMLToPDF GetInstance()
        {
            if (_Instance == null)
            {
                lock (_SyncRoot)
                {
                    if (_Instance == null)
                    {
                        _Instance = new HTMLToPDF();
                    }
                }
            }
            return _Instance;
        }

        /// <summary>
        /// Private, so GetInstance is the only way to obtain an instance.
        /// </summary>
        private HTMLToPDF()
        { }

        #region IDisposable Members

        bool disposed = false;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only sets the flag. Convert does not look at it, so the shared instance still converts
        /// after Dispose.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                disposed = true;
            }
        }

        #endregion

        // The page sizes are PdfPageSize's static members of the same names (Letter, Legal, A4, ...);
        // a size it does not have gives Letter.
        private static PdfPageSize GetPdfPageSize(string name)
        {
            return typeof(PdfPageSize).GetField(name, BindingFlags.Public | BindingFlags.Static)?.GetValue(null) as PdfPageSize ?? PdfPageSize.Letter;
        }

        /// <summary>
        /// Returns false, with pdfData null and pdfDataLen 0, when the URL is rejected; otherwise
        /// returns true with the bytes and their count. The incoming pdfDataLen value is ignored,
        /// and errors from EvoPdf propagate as exceptions.
        /// </summary>
        public bool Convert(HTMLToPDFObject pdfObject, out byte[] pdfData, ref int pdfDataLen)
        {
            // Set before anything else, so both outputs hold null and 0 on the early false return.
            pdfData = null;
            pdfDataLen = 0;

            // Logged before validation, so rejected URLs are printed too.
            System.Console.Out.WriteLine("URL: " + pdfObject.URL);
            System.Console.Out.Flush();

            Uri pageUri;
            if (!Uri.TryCreate(pdfObject.URL, UriKind.Absolute, out pageUri)
                || (pageUri.Scheme != Uri.UriSchemeHttp && pageUri.Scheme != Uri.UriSchemeHttps))
            {
                return false;
            }

            // A new converter for each call, so no settings carry over from an earlier request.
            HtmlToPdfConverter htmlToPdfConverter = new HtmlToPdfConverter();
            htmlToPdfConverter.LicenseKey = "YOUR_EVOPDF_LICENSE_KEY";

            htmlToPdfConverter.HtmlViewerWidth = 768;
            htmlToPdfConverter.TriggeringMode = EvoPdf.TriggeringMode.Delayed;
            // Two steps: PAPER_SIZE.A4 becomes "A4", which GetPdfPageSize resolves to
            // PdfPageSize.A4.
            htmlToPdfConverter.PdfDocumentOptions.PdfPageSize =
                GetPdfPageSize(pdfObject.getPaperSize());
            // Inches to points: 0.25 gives 18 and 1 gives 72.
            htmlToPdfConverter.PdfDocumentOptions.RightMargin = pdfObject.RightMargin * DOTS_PER_INCH;
            htmlToPdfConverter.PdfDocumentOptions.LeftMargin = pdfObject.LeftMargin * DOTS_PER_INCH;
            htmlToPdfConverter.PdfDocumentOptions.TopMargin = pdfObject.TopMargin * DOTS_PER_INCH;
            htmlToPdfConverter.PdfDocumentOptions.BottomMargin = pdfObject.BottomMargin * DOTS_PER_INCH;
            htmlToPdfConverter.PdfDocumentOptions.EmbedFonts = false;

            // True renders the page with its print media CSS, false with its screen CSS.
            htmlToPdfConverter.MediaType = pdfObject.ShowInPrintFormat ? "print" : "screen";
            htmlToPdfConverter.PdfDocumentOptions.FitWidth = true;

            // The footer is switched on only in this branch; when page numbers are off, ShowFooter
            // is left as the converter sets it.
            if (pdfObject.ShowPageNumbers == true)
            {
                htmlToPdfConverter.PdfDocumentOptions.ShowFooter = true;

                htmlToPdfConverter.PdfDocumentOptions.BottomSpacing = 5;
                htmlToPdfConverter.PdfFooterOptions.FooterHeight = 15;

                // EvoPdf replaces &p; with the current page number and &P; with the page count,
                // giving text such as "Page 2 of 5".
                TextElement footerText = new TextElement(0, 0, "Page &p; of &P;", new System.Drawing.Font("Times New Roman", 10));

                // Right is the fallback, so any value other than Left or Center, including an
                // undefined one, aligns right.
                if (pdfObject.PageNumAlignment == HTMLToPDFObject.PAGE_NUM_ALIGNMENT.Left)
                {
                    footerText.TextAlign = HorizontalTextAlign.Left;
                }
                else if (pdfObject.PageNumAlignment == HTMLToPDFObject.PAGE_NUM_ALIGNMENT.Center)
                {
                    footerText.TextAlign = HorizontalTextAlign.Center;
                }
                else
                {
                    footerText.TextAlign = HorizontalTextAlign.Right;
                }

                htmlToPdfConverter.PdfFooterOptions.AddElement(footerText);
            }

            // Convert the entire web page to a PDF byte array

            pdfData = htmlToPdfConverter.ConvertUrl(pdfObject.URL);

            pdfDataLen = pdfData.Length;

            return true;
        }
    }
}

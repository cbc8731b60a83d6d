/*
 * Presents a list of image file names, with caption date and entity text, as an IThirdPartyPrint
 * job. The printer name comes from settings, with the default-printer marker turned into an empty
 * string. Copies and collate start at 1 and false.
 */
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Windows.Forms;

using Rallato.Common;
using Rallato.Common.Documents;
using Rallato.Common.Reports;

namespace Rallato.Document.CommonUtils
{
    /// <summary>
    /// The format, data, date, field and footer members are implemented explicitly, so they can
    /// only be reached through an IThirdPartyPrint reference. Printer name, copies and collate are
    /// public.
    /// </summary>
    public class ThirdPartyImagePrint : IThirdPartyPrint
    {
        #region Private Variables
        private EDocumentFormat m_documentFormat = EDocumentFormat.Undefined;
        private List<string> m_imageFileNames = null;
        private string m_date = null;
        private string m_field2 = null;
        private string m_field2Value = null;

        private string m_printerName = null;
        private int m_numberOfCopies = 1;
        private bool m_collate = false;
        #endregion

        #region Constructors
        public ThirdPartyImagePrint(EDocumentFormat documentFormat, List<string> imageFileNames,
            string date, string field2, string field2Value)
        {
            m_documentFormat = documentFormat;
            m_imageFileNames = imageFileNames;
            m_date = date;
            m_field2 = field2;
            m_field2Value = field2Value;
            m_printerName = Settings.DCSettingsManager.Printer.DefaultPrinterName;
            // The settings marker "<Default Printer>" becomes an empty string. The comparison is
            // case-sensitive, and a null name stays null.
            if (string.Compare(m_printerName, "<Default Printer>") == 0)
            {
                m_printerName = string.Empty;
            }
            m_numberOfCopies = 1;
            m_collate = false;
        }
        #endregion

        #region IThirdPartyPrint Members

        EDocumentFormat IThirdPartyPrint.DocumentFormat
        {
            get { return m_documentFormat; }
        }

        /// <summary>
        /// Hands back the list reference that was passed to the constructor.
        /// </summary>
        object IThirdPartyPrint.DocumentData
        {
            get { return m_imageFileNames; }
        }

        public string DefaultPrinterName
        {
            get { return m_printerName; }
            set { m_printerName = value; }
        }

        public int NumberOfCopies
        {
            get { return m_numberOfCopies; }
            set { m_numberOfCopies = value; }
        }

        public bool Collate
        {
            get { return m_collate; }
            set { m_collate = value; }
        }
        
        string IThirdPartyPrint.Date
        {
            get { return m_date; }
        }

        string IThirdPartyPrint.Field2
        {
            get { return m_field2; }
        }

        string IThirdPartyPrint.Field2Value
        {
            get { return m_field2Value; }
        }

        /// <summary>
        /// Read from settings on every access, so a change made after construction is seen here.
        /// Printer name does not behave this way, because it is copied once.
        /// </summary>
        bool IThirdPartyPrint.IncludeFooters
        {
            get { return Settings.DCSettingsManager.Printer.IncludeFooter; }
        }
                
        #endregion
    }
}

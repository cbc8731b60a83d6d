/*
 * Adapts one document attachment to IThirdPartyPrint so it can be printed outside the report path.
 * Only the printer name, copies and collate are stored. The format, data, date and caption values
 * are read from the attachment and filter each time they are accessed. The entity label uses the
 * same mapping as DocSigImage.
 */
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Windows.Forms;

using Rallato.POAssist.Documents;
using Rallato.PORep.Documents;
using Rallato.Common;
using Rallato.Common.Documents;
using Rallato.Common.Reports;

namespace Rallato.Document.CommonUtils
{
    /// <summary>
    /// Keeps references to the attachment and filter, so its values follow any later change made to
    /// those objects.
    /// </summary>
    internal class ThirdPartyPrintData : IThirdPartyPrint
    {
        #region Private Variables
        private DCDocumentAttachment m_curAttachment = null;
        private DocumentFilter m_filter = null;
        private string m_activeEntityName = string.Empty;
        private string m_printerName = null;
        private int m_numberOfCopies = 1;
        private bool m_collate = false;

        #endregion

        #region Constructors
        public ThirdPartyPrintData(DocumentFilter filter, DCDocumentAttachment curAttachment, 
            string activeEntityName)
        {
            m_filter = filter;
            m_curAttachment = curAttachment;
            m_activeEntityName = activeEntityName;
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

        public EDocumentFormat DocumentFormat
        {
            get { return m_curAttachment.Document.DocumentFormat; }
        }

        public object DocumentData
        {
            // Only the first page's data is exposed, so a multi-page document hands over page 0
            // alone. The document must have at least one page.
            get { return m_curAttachment.Document.DocumentPages[0].PageData; }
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

        public string Date
        {
            // Formatted with the current culture's short date pattern, so the text depends on the
            // machine's regional settings.
            get { return m_curAttachment.Document.ModifiedDate.ToShortDateString(); }
        }

        public string Field2
        {
            // The label comes from the filter's type, not from the attachment's own key.
            get { return GetAttachmentEntityTypeName(m_filter.FilterType); }
        }

        public string Field2Value
        {
            get { return m_activeEntityName; }
        }
        
        public bool IncludeFooters
        {
            get { return Settings.DCSettingsManager.Printer.IncludeFooter; }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Static so it can be called without an attachment. Unfiled, and any value not listed,
        /// gives "Undefined". This duplicates DocSigImage.GetAttachmentEntityTypeName, so a label
        /// change needs to be made in both places.
        /// </summary>
        public static string GetAttachmentEntityTypeName(EAttachmentEntityType eAttachmentType)
        {
            string retEntityName = "Undefined";
            switch (eAttachmentType)
            {
                case EAttachmentEntityType.ByReferral:
                    retEntityName = "Referred BY";
                    break;
                case EAttachmentEntityType.DentalCarrier:
                    retEntityName = "Dental Insurance";
                    break;
                case EAttachmentEntityType.Employer:
                    retEntityName = "Employer";
                    break;
                case EAttachmentEntityType.MedicalCarrier:
                    retEntityName = "Medical Insurance";
                    break;
                case EAttachmentEntityType.Patient:
                    retEntityName = "Patient";
                    break;
                case EAttachmentEntityType.Provider:
                    retEntityName = "Provider";
                    break;
                case EAttachmentEntityType.ToReferral:
                    retEntityName = "Referred TO";
                    break;
                default:
                    retEntityName = "Undefined";
                    break;
            }
            return retEntityName;
        }
        #endregion
    }
}

/*
 * Gathers the signature and page data that the report printing reads through IDocSigImageList.
 * SigImageReportData reads the printer settings once, when it is constructed. Each call to a Fill
 * method then wraps an attachment in a DocSigImage and appends it to a shared list. The
 * DocSigImage constructor does all the extraction. For a signed attachment it copies the signature
 * fields. It also adds one date, one entity label and one entity name per document page into three
 * parallel lists. An unsigned attachment still gets an entry in the report list, but its signature
 * fields stay at their defaults and its lists stay empty.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Rallato.POAssist.Documents;
using Rallato.PORep.Documents;
using Rallato.Common;
using Rallato.Common.Documents;
using Rallato.Common.Reports;

namespace Rallato.Document.CommonUtils
{
    /// <summary>
    /// Report source for signature and image printing. Copies, collate, print dialog, page start
    /// and printer name can be changed by the caller. Page layout and footers keep the values read
    /// from settings at construction.
    /// </summary>
    internal class SigImageReportData : IDocSigImageList
    {
        #region Private Variables
        /// <summary>
        /// Copies, collate, print dialog and page start keep these defaults until a caller sets
        /// them. The constructor overwrites the printer name, layout and footer values from
        /// settings.
        /// </summary>
        private string m_defaultPrinterName = null;
        private int m_numberOfCopies = 1;
        private bool m_collate = false;
        private bool m_showPrintDialog = true;
        private Rallato.Common.Documents.EDCPrinterPageLayoutSettings m_pageLayoutSetting = EDCPrinterPageLayoutSettings.ActualSize;
        private bool m_includeFooters = false;
        private int m_pageNumberStart = 1;

        /// <summary>
        /// Holds one entry per attachment handed to a Fill method, in call order. The same
        /// attachment passed twice is added twice.
        /// </summary>
        List<ISigImage> m_sigImageList = null;
        #endregion

        #region Constructor
        /// <summary>
        /// Settings are copied here once, so later changes to the printer settings are not seen by
        /// this instance.
        /// </summary>
        public SigImageReportData()
        {
            m_defaultPrinterName = Settings.DCSettingsManager.Printer.DefaultPrinterName;
            m_pageLayoutSetting = Settings.DCSettingsManager.Printer.PageLayoutSettings;
            m_includeFooters = Settings.DCSettingsManager.Printer.IncludeFooter;
            m_sigImageList = new List<ISigImage>();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Only attachments whose format is Image are added. For example, a list of [PDF, Image,
        /// Image] adds two entries. An empty list leaves the report unchanged.
        /// </summary>
        public void FillAllImagesData(DocumentFilter filter, List<DCDocumentAttachment> docAttachmentList, 
            string activeEntityName)
        {
            foreach(DCDocumentAttachment curAttachment in docAttachmentList)
            {
                if (curAttachment.Document.DocumentFormat == EDocumentFormat.Image)
                {
                    AddImageAttachmentToArray(filter, curAttachment, activeEntityName);
                }
            }            
        }
        /// <summary>
        /// No format check is made here. DocSigImage itself fills data only for signed attachments
        /// in its accepted format set.
        /// </summary>
        public void FillSignatureData(DocumentFilter filter, DCDocumentAttachment curAttachment, 
            string activeEntityName)
        {
           AddImageAttachmentToArray(filter, curAttachment, activeEntityName);
        }
        /// <summary>
        /// All extraction happens in the DocSigImage constructor. This method only appends the
        /// result.
        /// </summary>
        private void AddImageAttachmentToArray(DocumentFilter filter, DCDocumentAttachment docAttachment,
            string activeEntityName)
        {
            DocSigImage adder = new DocSigImage(filter, docAttachment, activeEntityName);
            m_sigImageList.Add(adder);
        }
        #endregion

        #region Properties
        public string DefaultPrinterName
        {
            get { return m_defaultPrinterName; }
            set { m_defaultPrinterName = value; }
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
        public bool ShowPrintDialog
        {
            get { return m_showPrintDialog; }
            set { m_showPrintDialog = value; }
        }
        public int PageNumberStart
        {
            get { return m_pageNumberStart; }
            set { m_pageNumberStart = value; }
        }
        public Rallato.Common.Documents.EDCPrinterPageLayoutSettings PageLayoutSetting
        {
            get { return m_pageLayoutSetting; }
        }
        public bool IncludeFooters
        {
            get { return m_includeFooters; }
        }
        /// <summary>
        /// Returns the live list, so changes made by callers affect what gets printed.
        /// </summary>
        public List<ISigImage> ISigImageList
        {
            get { return m_sigImageList; }
        }

        #endregion
    }

    /// <summary>
    /// Signature and per-page caption data for one attachment, built entirely in the constructor.
    /// Every property is read-only afterwards.
    /// </summary>
    internal class DocSigImage : ISigImage
    {
        #region Private Variables
        //Data Type
        private string m_sigDescription = string.Empty;
        /// <summary>
        /// The signature fields keep these defaults unless the attachment is signed. In that case
        /// m_sigDate stays at the date when the object was constructed.
        /// </summary>
        private string m_sigNote = string.Empty;
        private ESignatureDataType m_sigDataType = ESignatureDataType.Undefined;
        private byte[] m_sigImage = null;
        private int m_sigImageHeight = 0;
        private int m_sigImageWidth = 0;
        private string m_sigName = string.Empty;
        private DateTime m_sigDate = DateTime.Today;

        /// <summary>
        /// These are parallel lists. Index i of the date, field name and field value lists all
        /// describe the same document page.
        /// </summary>
        List<Image> m_imageArray = null;
        List<DateTime> m_dateArray = null;
        List<string> m_fieldNameArray = null;
        List<string> m_fieldValueArray = null;
        #endregion

        #region Constructor
        /// <summary>
        /// The lists must exist before FillReportData runs, because it appends to them.
        /// </summary>
        public DocSigImage(DocumentFilter filter, DCDocumentAttachment docAttachmentList, string activeEntityName)
        {
            m_imageArray = new List<Image>();
            m_dateArray = new List<DateTime>();
            m_fieldNameArray = new List<string>();
            m_fieldValueArray = new List<string>();
            FillReportData(filter, docAttachmentList, activeEntityName);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Data is filled only for signed attachments in the listed formats. Any other format, and
        /// any unsigned attachment, leaves the defaults and empty lists. Example: a signed
        /// three-page PDF gives three entries in each parallel list.
        /// </summary>
        private void FillReportData(DocumentFilter filter, DCDocumentAttachment curAttachment, 
            string activeEntityName)
        {
            if (curAttachment.Document.DocumentFormat == EDocumentFormat.Text ||
                curAttachment.Document.DocumentFormat == EDocumentFormat.CrystalReports ||
                curAttachment.Document.DocumentFormat == EDocumentFormat.PDF ||
                curAttachment.Document.DocumentFormat == EDocumentFormat.HTML ||
                curAttachment.Document.DocumentFormat == EDocumentFormat.RTF ||
                curAttachment.Document.DocumentFormat == EDocumentFormat.XML ||
                curAttachment.Document.DocumentFormat == EDocumentFormat.Image)
            {
                if (curAttachment.IsSigned == true)
                {
                    AddSignature(curAttachment);
                    AddBlankImageToArray(filter, curAttachment, activeEntityName);
                }
            }
        }
        /// <summary>
        /// IsSigned is checked again, so this method does nothing when called for an unsigned
        /// attachment. The signature bytes are taken as Signature.Data returns them.
        /// </summary>
        private void AddSignature(DCDocumentAttachment curAttachment)
        {
            if (curAttachment.IsSigned == true)
            {
                m_sigDate = curAttachment.Signature.SignedDate;
                m_sigName = curAttachment.Signature.SignerName;
                m_sigDescription = curAttachment.Document.Description;
                m_sigNote = curAttachment.Document.Note;
                m_sigDataType = curAttachment.Signature.DataType;
                m_sigImage = curAttachment.Signature.Data;
                m_sigImageHeight = curAttachment.Signature.Height;
                m_sigImageWidth = curAttachment.Signature.Width;
            }
        }
        /// <summary>
        /// Pages are used only to count entries; no image is added to ImageArray. The label comes
        /// from the filter's type, not from the attachment's own key.
        /// </summary>
        private void AddBlankImageToArray(DocumentFilter filter, DCDocumentAttachment curAttachment, 
            string activeEntityName)
        {
            foreach(IDocumentPage docPage in curAttachment.Document.DocumentPages)
            {
                // Every page gets the same document modified date.
                m_dateArray.Add(curAttachment.Document.ModifiedDate);
                FieldNameArray.Add(GetAttachmentEntityTypeName(filter.FilterType));
                FieldValueArray.Add(activeEntityName);
            }
        }
        /// <summary>
        /// Maps the filter type to a caption label. Unfiled, and any value not listed, gives
        /// "Undefined". ThirdPartyPrintData has the same mapping, so a label change needs to be
        /// made in both places.
        /// </summary>
        public string GetAttachmentEntityTypeName(EAttachmentEntityType eAttachmentType)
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

        #region Properties
        public string SigDescription
        {
            get { return m_sigDescription; }
        }
        public string SigNote
        {
            get { return m_sigNote; }
        }
        public ESignatureDataType SigDataType
        {
            get { return m_sigDataType; }
        }
        /// <summary>
        /// Stays null unless the attachment was signed.
        /// </summary>
        public byte[] SigImage
        {
            get { return m_sigImage; }
        }
        public int SigImageHeight
        {
            get { return m_sigImageHeight; }
        }
        public int SigImageWidth
        {
            get { return m_sigImageWidth; }
        }
        public string SigName
        {
            get { return m_sigName; }
        }
        public DateTime SigDate
        {
            get { return m_sigDate; }
        }
        public List<Image> ImageArray
        {
            get { return m_imageArray; }
        }
        public List<DateTime> DateArray
        {
            get { return m_dateArray; }
        }
        public List<string> FieldNameArray
        {
            get { return m_fieldNameArray; }
        }
        public List<string> FieldValueArray
        {
            get { return m_fieldValueArray; }
        }
        #endregion
    }
}

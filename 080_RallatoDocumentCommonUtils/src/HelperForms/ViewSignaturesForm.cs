/*
 * Shows a modal dialog that lists the signed attachments of one document in a grid and draws the
 * signature of the selected row. Launch creates the form and calls Populate before showing it.
 * Populate wraps each signed attachment in a SignatureDisplayItem, binds the list to the grid,
 * attaches the selection handler and selects the first row. The selection handler copies the
 * chosen signature's data, time and signer name into the signature control. Load and FormClosed
 * pass the form to the settings engine under the same "DCSgntr" key, so the settings stored on
 * close are applied on the next open.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Rallato.POAssist;
using Rallato.POAssist.Documents;
using Rallato.PORep;
using Rallato.SettingsEngine;
using System.Drawing;
using System.IO;
using Rallato.Common;
using Infragistics.Win.UltraWinGrid;

namespace Rallato.Document.CommonUtils.HelperForms
{
    public partial class ViewSignaturesForm : Rallato.Controls.RallatoForm, ISettingEngineAware
    {
        /// <summary>
        /// Grid row for one attachment; its public properties are the columns that QueryMetaData
        /// names.
        /// </summary>
        internal class SignatureDisplayItem : IMetaDataCollection
        {
            private DCDocumentAttachment m_attachment;
            internal SignatureDisplayItem(DCDocumentAttachment attachment)
            {
                m_attachment = attachment;
                // Only Patient and Provider entities fill the row; any other entity leaves the
                // name, chart and status fields empty and TypeString null, since m_typeString has
                // no initializer.
                if (attachment.Entity is Patient)
                {
                    Patient pat = (Patient)attachment.Entity;
                    m_lastName = pat.LastName;
                    m_firstName = pat.FirstName;
                    m_middleName = pat.MiddleName;
                    m_chartNumber = pat.ChartNumber;
                    m_status = pat.PatientStatusString;
                    m_typeString = "Patient";
                }
                else if (attachment.Entity is Provider)
                {
                    Provider prov = (Provider)attachment.Entity;
                    m_lastName = prov.LastName;
                    m_firstName = prov.FirstName;
                    m_middleName = prov.MiddleName;
                    // A provider's ProviderId goes into the chart field, which is why that
                    // column's header is "Chart/PRID #".
                    m_chartNumber = prov.ProviderId;
                    m_status = prov.StatusString;
                    m_typeString = "Provider";
                }
            }


            public Rallato.POAssist.Documents.DCDocumentAttachment Attachment
            {
                get { return m_attachment; }
            }
            private string m_lastName = string.Empty;

            public string LastName
            {
                get { return m_lastName; }
            }
            private string m_firstName = string.Empty;

            public string FirstName
            {
                get { return m_firstName; }
            }
            private string m_middleName = string.Empty;

            public string MiddleName
            {
                get { return m_middleName; }
            }
            private string m_chartNumber = string.Empty;

            public string ChartNumber
            {
                get { return m_chartNumber; }
            }
            private string m_status = string.Empty;

            public string Status
            {
                get { return m_status; }
            }
            private string m_typeString;

            public string TypeString
            {
                get { return m_typeString; }
            }
            /// <summary>
            /// Read from the attachment's signature on every get rather than copied in the
            /// constructor.
            /// </summary>
            public DateTime Date
            {
                get { return m_attachment.Signature.SignedDate; }
            }

            /// <summary>
            /// Supplies the grid's columns as property name, header text, default state, display
            /// order 0 to 6 and width; any other metadata type gets null. Renaming a property above
            /// breaks its column unless the matching name string here changes too.
            /// </summary>
            public object QueryMetaData(EMetaDataType type)
            {
                object retVal = null;
                if (type == EMetaDataType.RallatoUtlraGrid)
                {
                    // The metadata is keyed by this item type's full name.
                    DUGMetaData md = new DUGMetaData(this.GetType().ToString());
                    md.Add(new DUGMetaDataElement("Date", "Date", EDefaultColumnState.Undefined, 0, 70));
                    md.Add(new DUGMetaDataElement("LastName", "Last Name", EDefaultColumnState.Undefined, 1, 115));
                    md.Add(new DUGMetaDataElement("FirstName", "First Name", EDefaultColumnState.Undefined, 2, 80));
                    md.Add(new DUGMetaDataElement("MiddleName", "MI", EDefaultColumnState.Undefined, 3, 25));
                    md.Add(new DUGMetaDataElement("ChartNumber", "Chart/PRID #", EDefaultColumnState.Undefined, 4, 78));
                    md.Add(new DUGMetaDataElement("Status", "Status", EDefaultColumnState.Undefined, 5, 50));
                    md.Add(new DUGMetaDataElement("TypeString", "Prov./Pat.", EDefaultColumnState.Undefined, 6, 75));
                    retVal = md;
                }
                return retVal;
            }

        }


        /// <summary>
        /// Private, so Launch is the only way to create the form, and it always populates it first.
        /// </summary>
        private ViewSignaturesForm()
        {

            InitializeComponent();
        }

        public static void Launch(Rallato.POAssist.Documents.DCDocument document)
        {
            ViewSignaturesForm form = new ViewSignaturesForm();
            // Populate runs before ShowDialog so the grid is bound and a row selected before the
            // form appears; ShowDialog then blocks until Close, whose DialogResult is Cancel.
            form.Populate(document);
            form.ShowDialog();
        }

        private void Populate(Rallato.POAssist.Documents.DCDocument document)
        {
            List<SignatureDisplayItem> myList = new List<SignatureDisplayItem>();
            foreach (Rallato.POAssist.Documents.DCDocumentAttachment attachment in document.Attachments)
            {
                // Unsigned attachments are skipped; if none are signed the grid is empty and the
                // signature control keeps its designer values.
                if (attachment.IsSigned)
                    myList.Add(new SignatureDisplayItem(attachment));
            }
            Rallato.POAssist.POACollection.DisplayCollection coll = new Rallato.POAssist.POACollection.DisplayCollection(myList);
            rallatoUltraGrid1.DataSource = coll;
            // The handler is attached after DataSource is set and before SelectFirstRow, so that
            // first selection can reach it and fill the signature control.
            rallatoUltraGrid1.SelectionChanged += new AfterSelectChangeEventHandler(AfterSelectionChanged);
            rallatoUltraGrid1.SelectFirstRow();
        }

        private void AfterSelectionChanged(object sender, AfterSelectChangeEventArgs e)
        {
            // The type check also rejects a null selection.
            if (this.rallatoUltraGrid1.SelectedItem is SignatureDisplayItem)
            {
                Rallato.PORep.Signature.SignatureRecord sar = ((SignatureDisplayItem)this.rallatoUltraGrid1.SelectedItem).Attachment.Signature;
                // Ink strokes are rebuilt at the stored width and height; a data type that is
                // neither ink nor bitmap leaves the previous image in place while the time and
                // name below still change.
                if (sar.DataType == ESignatureDataType.InkStrokes)
                {
                    this.attachmentSignatureControl1.SignatureData = new ESignControl.InkData(new Size(sar.Width, sar.Height), sar.Data);
                }
                else if (sar.DataType == ESignatureDataType.Bitmap)
                {
                    // Bitmap data holds encoded image bytes that are decoded from a memory stream.
                    Bitmap image = new Bitmap(new MemoryStream(sar.Data));
                    this.attachmentSignatureControl1.SignatureData = image;
                }
                this.attachmentSignatureControl1.SignatureTime = sar.SignedDate;
                this.attachmentSignatureControl1.SignatureName = sar.SignerName;
            }
        }

        private void ViewSignaturesForm_Load(object sender, EventArgs e)
        {
            // Applies the layout stored under "DCSgntr", the same key FormClosed writes.
            Rallato.SettingsEngine.SettingsEngine.ApplySettingFile(this, "DCSgntr");

        }

        private void ViewSignaturesForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            Rallato.SettingsEngine.SettingsEngine.GenerateSettingFile(this, "DCSgntr");
        }


        #region ISettingEngineAware Members

        public SettingsArray GetSaveSettings()
        {
            SettingsArray settingsArray = new SettingsArray();
            // Only the form's own info is saved, so ApplySavedSettings restores only that.
            settingsArray.AddFormInfo(this, true, false);
            return settingsArray;
        }

        public void ApplySavedSettings(Rallato.SettingsEngine.SettingInfo info, SettingsArray settings)
        {
            settings.ApplyFormInfo(this);
        }

        #endregion
    }
}

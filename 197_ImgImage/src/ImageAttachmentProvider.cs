/*
 * Lets a host application attach images from an external imaging service to its records, reaching
 * host data only through broker requests made by key and method. GetData, LaunchSelectForm and
 * ProcessAutoAttachmentRequest each first ask the broker for target data, and the first two then
 * resolve a patient id through another broker query. CanDoImaging has to succeed before any
 * imaging call, and it initializes the service lazily through a hidden control that forwards
 * window messages to it. In the selection flow, saved selections are fetched, shown in a
 * multi-select dialog, and on OK the differences go back to the broker as Delete and Add requests
 * carrying XML. SetBroker must run before any method that queries.
 */
using Rallato.Common.Broker;
using Rallato.Common.Claims;
using Rallato.Common.Documents;
using Rallato.Common.Helpers;
using Rallato.Common.PartnerComponents;
using Rallato.Imaging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using Rallato.POAssist;
using Rallato.POAssist.DTOObjects;
using Rallato.POAssist.Progress.Items;

namespace Img.Image
{
    /// <summary>
    /// Every broker call goes through _broker, so while SetBroker has not been called, any method
    /// that reaches the broker throws on the null field.
    /// </summary>
    public class ImageAttachmentProvider: IAttachmentProvider, IBasicPartnerId
    {
        #region Fields

            private IStandardBroker _broker = null;
            /// <summary>
            /// Holds the hidden message-handling control after InitializeImage hands it to the
            /// service, keeping a reference for this provider's lifetime.
            /// </summary>
            private Control control;        
            
            /// <summary>
            /// Broker key for saved attachment selections: Query requests send the provider GUID,
            /// while Add and Delete requests send arrays of AttachDetail XML strings.
            /// </summary>
            private const string BrokerKey_AttachmentSelection = "Attachment";

            private const string BrokerMethod_Create = "Add";
            private const string BrokerMethod_Delete = "Delete";
            private const string BrokerMethod_Query = "Query";

            /// <summary>
            /// Serialized under the root element Attachment, and these XML strings are what the
            /// broker returns for selection queries and receives for Add and Delete requests.
            /// </summary>
            [XmlRoot("Attachment")]
            public class AttachDetail : IAttachmentData, IAttachmentInfo
            {
                public string AttachmentKey { get; set; }
                public string AttachmentSource { get; set; }
                public int TargetId { get; set; }
                public int Id { get; set; }
                public DateTime AttachmentAcquireDate { get; set; }
                public DateTime CreateDate { get; set; }
                public string Note { get; set; }
                public byte X12Id { get; set; }
                public string Description { get; set; }
                public EImageOrientation Orientation { get; set; }
            }

            /// <summary>
            /// Identifies this provider. It is returned as GUID, stored as AttachmentSource on new
            /// attachments, and sent to the broker so a query returns only this provider's
            /// selections.
            /// </summary>
            private const string ImageGuid = "B8AA5E9A-0C20-4E29-BD5E-ADD924E53A2D";

        #endregion

        #region Interface - IAttachmentProvider

        public string Title 
        { 
            get { return "Dexis"; } 
        }

        public string GUID
        {
            get { return ImageGuid;}            
        }

        #endregion

        #region Constructor / Destructor

        public ImageAttachmentProvider()
        {

        }

        /// <summary>
        /// Runs when the garbage collector finalizes the instance, and frees the service only when
        /// it is both installed and initialized.
        /// </summary>
        ~ImageAttachmentProvider()
        {
            if (RallatoImage.Service.ImageIsInstalled && RallatoImage.Service.ImageIsInitialized)
            {
                RallatoImage.FreeImage();
            }
        }

        #endregion

        /// <summary>
        /// Set the broker used to access the records from which we can request attachment selections.
        /// </summary>
        /// <param name="broker"></param>
        public void SetBroker(IStandardBroker broker)
        {
            // Stored without any check, and every later broker request uses this reference.
            _broker = broker;
        }

        /// <summary>
        /// Attempt to retrieve image from imaging application.
        /// </summary>
        /// <param name="key">Image Key/ID</param>
        /// <returns>Image from Imaging application.</returns>
        public object GetData(string key)
        {
            object result = null;
            // Passes false, so a failed check shows no message and the method simply returns null.
            if (CanDoImaging(false))
            {
                int patId = GetSelectedPatient();

                int imageId;
                // Returns null when no patient was resolved (id 0) or when the key is not an
                // integer, for example "abc".
                if (patId != 0 && int.TryParse(key, out imageId))
                {
                    // GetTempFileName creates an empty file on disk, so a file exists even when
                    // the copy fails, which is why the delete below runs whatever the copy's
                    // outcome.
                    string tempJpgPath = Path.GetTempFileName();

                    if (RallatoImage.Service.MakeJPEGCopyOfImage(patId, imageId, tempJpgPath))
                    {
                        // The image is loaded from the temporary file before that file is deleted
                        // below.
                        result = ImageImporter.SafeLoadDisplayImage(tempJpgPath);
                    }

                    if (tempJpgPath != null && File.Exists(tempJpgPath))
                        File.Delete(tempJpgPath);
                }
            }

            return result;
        }

        /// <summary>
        /// Determine whether or not we can utilize DBImage API for retrieval.
        /// </summary>
        /// <returns>True if we can use DBImage API; otherwise, false.</returns>
        public bool CanDoImaging(bool showErrors)
        {
            bool result = false;


            if (RallatoImage.Service.ImageIsInstalled)
            {
                if (!RallatoImage.Service.ImageIsInitialized)
                {
                    // Initialization is attempted only on an installed service, and the check that
                    // follows reports whether the attempt worked.
                    InitializeImage(showErrors);
                }

                if (RallatoImage.Service.ImageIsInitialized)
                {
                    result = true;
                }
            }
            else
            {
                // Only the not-installed case shows a message here; a failed initialization is
                // reported inside InitializeImage.
                if (showErrors)
                {
                    MessageBox.Show("Image is not installed!", "Contoso Practice Software");
                }
            }

            return result;
        }

        /// <summary>
        /// Launches the selection form for this attachment provider.
        /// </summary>
        /// <param name="formatFlags">A collection of formats supported by the destination.</param>
        public void LaunchSelectForm(ESupportedAttachmentFormat formatFlags)
        {
            // Passes true, so the user sees a message box when the service is missing or won't
            // initialize.
            if (CanDoImaging(true))
            {
                int patId = GetSelectedPatient();
                if (patId != 0)
                {
                    ShowPatientImageSelectionForm(patId);
                }
            }
        }

        /// <summary>
        /// Retrieves the selected patient by evaluating the attachment target data and asking the broker for any queries that parse the target data into a patient
        /// </summary>
        /// <returns>Patient Id of the attached patient; otherwise, 0 for error.</returns>
        private int GetSelectedPatient()
        {
            int result = 0;

            // Any exception, such as null target data or an empty result list, is written to the
            // console and the method returns 0.
            try
            {
                AttachmentTargetDataDTO targetData = GetTargetData();

                // The target data, which may be null, is sent as the single argument of a Patient
                // query.
                IBrokerRequestResult patientResult = _broker.MakeRequest(this, "Patient", BrokerMethod_Query, new object[] { targetData });
                if (patientResult.Success)
                {
                    // Only the first result is read, and its Data string is parsed as PatientDTO
                    // XML.
                    result = BasePOAssistDTO<Patient>.FromXML<PatientDTO>(patientResult.Results[0].Data as string).PatientId;
                }
            }
            catch (Exception exp)
            {
                Console.WriteLine("[E]Unable to find a patient in the target data : " + exp.Message);
            }

            return result;
        }

        /// <summary>
        /// Processes an auto-attachment request to retrieve files from the IMAGE patient folder
        /// that correspond with the "Name_and_Position"-convention associated with daily folder filenames.
        /// </summary>
        public void ProcessAutoAttachmentRequest()
        {
            AttachmentTargetDataDTO targetData = GetTargetData();
            if (targetData != null)
            {
                // Unlike GetSelectedPatient, this method catches exceptions only while
                // deserializing each result.
                IBrokerRequestResult result = _broker.MakeRequest(this, "Procedure", BrokerMethod_Query, new object[] { targetData });
                if (result.Success)
                {
                    List<ProcedureContainerDTO> dtos = new List<ProcedureContainerDTO>();
                    foreach (IBrokerRequestResultData data in result.Results)
                    {
                        // Each result is deserialized on its own, so one bad record is logged and
                        // skipped while the others are still collected.
                        try
                        {
                            ProcedureContainerDTO temp = BasePOAssistDTO<ProcedureContainer>.FromXML<ProcedureContainerDTO>(data.Data as string);
                            dtos.Add(temp);
                        }
                        catch
                        {
                            Console.WriteLine("[E]Procedure data couldn't be deserialized.");
                        }
                    }

                    ProcessProcedures(dtos);
                }
            }
        }

        /// <summary>
        /// Extract procedure names and codes for evaluation.
        /// </summary>
        /// <param name="procedures"></param>
        private void ProcessProcedures(List<ProcedureContainerDTO> procedures)
        {

        }

        /// <summary>
        /// Retrieves the attachment target data by querying the broker.
        /// </summary>
        /// <returns>Attachment target data from broker; otherwise, if unable to use the broker to evaluate this request, null.</returns>
        private AttachmentTargetDataDTO GetTargetData()
        {
            IBrokerRequestResult targetResult = _broker.MakeRequest(this, "TargetData", BrokerMethod_Query, null);
            // On failure this returns null; on success only the first result's Data is parsed as
            // XML.
            if (targetResult.Success)
            {
                return (targetResult.Results[0].Data as string).FromXML<AttachmentTargetDataDTO>();
            }

            return null;
        }

        #region Initialization

        /// <summary>
        /// Attempt to Initialize the dbimage interface.
        /// </summary>
        /// <param name="showError">Show Error message if failure.</param>
        private void InitializeImage(bool showError)
        {
            // Repeats the caller's check, so a call made while the service is already initialized
            // creates no second control.
            if (!RallatoImage.Service.ImageIsInitialized)
            {
                // A new hidden, disabled control is created for each attempt and kept in the
                // field; InitImage receives it, and its messages come back through WndProc below.
                control = new ImageHandlerControl();
                control.Visible = false;
                control.Enabled = false; //don't let user do stupid stuff

                // A false return leaves the service uninitialized, which CanDoImaging then reports
                // as false.
                if (!RallatoImage.Service.InitImage(control))
                {
                    if (showError)
                    {
                        MessageBox.Show("Unable to initilaize Image");
                    }
                }
            }
        }

        /// <summary>
        /// Extended UserControl to allow us to process Windows Messages to the Attachment Provider
        /// </summary>
        private class ImageHandlerControl : UserControl
        {
            /// <summary>
            /// Override the default WndProc to listen for DBImage primary messages.
            /// </summary>
            /// <param name="message">The Windows Form message to process.</param>
            protected override void WndProc(ref Message message)
            {
                // Messages go to the service only once it is initialized, and every message still
                // reaches the base UserControl handling afterwards.
                if (RallatoImage.Service.ImageIsInitialized)
                {
                    RallatoImage.Service.HandleImageMessage(ref message);
                }
                base.WndProc(ref message);
            }

        }
    
        #endregion
        
        #region IMAGE Launch Attachment

        /// <summary>
        /// Launches the IMAGE multi-select form with
        /// the given patId.
        /// </summary>
        /// <param name="patId">The patient unique identifier.</param>
        private void ShowPatientImageSelectionForm(int patId)
        {
            // Builds the service's patient record field by field from the host's Patient and
            // Provider objects.
            Patient tPatient = new Patient(patId);
            RallatoImage.IMG_PAT_REC pPatRec;

            int ID = tPatient.PatientId;
            pPatRec.PatID = ID;
            pPatRec.FirstName = tPatient.FirstName;
            pPatRec.LastName = tPatient.LastName;
            // The middle name is trimmed on the left and upper-cased, so " anne" becomes "ANNE".
            string MI = tPatient.MiddleName.TrimStart().ToUpper();
            pPatRec.MI = MI;
            pPatRec.SS = tPatient.ActualSSN;
            pPatRec.ProvID = tPatient.PrimaryProviderId;
            // The provider name stays empty unless the primary provider record is valid.
            pPatRec.ProvName = string.Empty;
            Provider tp = new Provider(tPatient.PrimaryProviderId);
            if (tp.IsValid)
            {
                pPatRec.ProvName = tp.Name_FML;
            }

            pPatRec.PracticeName = RallatoSysCache.Practice.Title;
            // Record, provider and patient are set on the service in this order before the dialog
            // opens.
            RallatoImage.SetImgPatRec(pPatRec);
            RallatoImage.SetImageProvider(pPatRec.ProvID);
            RallatoImage.SetImagePatient(pPatRec.PatID);

            List<IAttachmentData> previousAttachments = GetSelectedImages();

            // The dialog works on this 20-slot array. Earlier selection ids are written in order
            // and unused slots stay 0, and after the dialog the array is read back as the user's
            // picks, where 0 means an empty slot.
            int[] chosenImages = new int[20];
            for (int i = 0; i < previousAttachments.Count; i++)
            {
                chosenImages[i] = int.Parse(previousAttachments[i].AttachmentKey);
            }

            // A return value of 1 counts as the user confirming, and any other value leaves the
            // saved selections unchanged.
            if (RallatoImage.IMAGE_LaunchAttachmentSelectDlg((int)RallatoImage.IMG_DlgType.IMAGE_MULTISEL_DLG, tPatient.PatientIdentifier, chosenImages) == 1)
            {
                //The user clicked OK...
                List<string> deletedSelections = DetermineRemovedSelections(previousAttachments, chosenImages);
                // Example: the earlier keys are 5 and 7, and the array after the dialog is {7, 9,
                // 0, ...}. Key 5 is sent for deletion, 7 stays as it is, and only 9 becomes a new
                // attachment.
                List<string> newSelections = MakeSelectionXml(previousAttachments, chosenImages);

                // Deletes are sent before adds, and either request is skipped when its list is
                // empty.
                if (deletedSelections.Count > 0)
                {
                    _broker.MakeRequest(this, BrokerKey_AttachmentSelection, BrokerMethod_Delete, deletedSelections.ToArray());
                }

                if (newSelections.Count > 0)
                {
                    _broker.MakeRequest(this, BrokerKey_AttachmentSelection, BrokerMethod_Create, newSelections.ToArray());
                }
            }
        }

        /// <summary>
        /// Returns the XML of each old selection whose parsed key does not appear in the new id
        /// array.
        /// </summary>
        private List<string> DetermineRemovedSelections(List<IAttachmentData> oldSelections, int[] newIds)
        {
            List<string> result = new List<string>();

            foreach (IAttachmentData oldSelection in oldSelections)
            {
                if (!newIds.Contains(int.Parse(oldSelection.AttachmentKey)))
                {
                    result.Add(oldSelection.ToXML());
                }
            }

            return result;
        }

        /// <summary>
        /// Builds XML for each nonzero id that is not already handled in this pass and not among
        /// the old selections, so an id repeated in the array yields one attachment.
        /// </summary>
        private List<string> MakeSelectionXml(List<IAttachmentData> oldSelections, int[] selectedImages)
        {
            List<string> result = new List<string>();
            List<int> handled = new List<int>();

            for (int i = 0; i < selectedImages.Length; i++)
            {
                if (!handled.Contains(selectedImages[i]) && selectedImages[i] != 0 && oldSelections.FirstOrDefault(s => s.AttachmentKey == selectedImages[i].ToString()) == null)
                {
                    //we didn't previously assign, this an original
                    handled.Add(selectedImages[i]);
                    // GetImageFileInfo fills these buffers of 48 and 512 characters with the image
                    // id text and the file path.
                    StringBuilder id = new StringBuilder(48);
                    StringBuilder path = new StringBuilder(512);
                    RallatoImage.IMAGE_INFO img = new RallatoImage.IMAGE_INFO();
                    RallatoImage.GetImageAttributes(selectedImages[i], ref img);
                    RallatoImage.GetImageFileInfo(selectedImages[i], id, path);

                    // An id whose path does not exist on disk gets no attachment.
                    if (File.Exists(path.ToString()))
                    {
                        FileInfo file = new FileInfo(path.ToString());
                        DateTime acquireDate = file.CreationTime;
                        // The file's creation time is the fallback, and a nonzero Datetime from
                        // the image attributes replaces it after conversion through ImageDateTime.
                        if (img.Datetime != 0)
                        {
                            acquireDate = new RallatoImage.ImageDateTime((uint)(img.Datetime)).DateTime;
                        }

                        result.Add(MakeAttachment(selectedImages[i].ToString(), acquireDate).ToXML());
                    }
                }
            }

            return result;
        }


        /// <summary>
        /// Sets only key, source, description and acquire date, and the description uses the
        /// current culture's short date format.
        /// </summary>
        private AttachDetail MakeAttachment(string key, DateTime acquiredDate)
        {
            return new AttachDetail()
            {
                AttachmentKey = key,
                AttachmentSource = ImageGuid,
                Description = "Acquired: " + acquiredDate.ToShortDateString(),
                AttachmentAcquireDate = acquiredDate
            };
        }

        private List<IAttachmentData> GetSelectedImages()
        {
            List<IAttachmentData> result = new List<IAttachmentData>();
            // Sends the provider GUID, so only this provider's saved selections come back.
            IBrokerRequestResult attachmentSelectionResult = _broker.MakeRequest(this, BrokerKey_AttachmentSelection, BrokerMethod_Query, new object[1] { ImageGuid });
            // A null, failed or empty result gives an empty list, never null.
            if (attachmentSelectionResult != null && attachmentSelectionResult.Success && attachmentSelectionResult.Results != null && attachmentSelectionResult.Results.Length > 0)
            {
                foreach (IBrokerRequestResultData resultData in attachmentSelectionResult.Results)
                {
                    // Data that is not a string, or XML that deserializes to null, is skipped.
                    if (resultData.Data is string)
                    {
                        AttachDetail temp = (resultData.Data as string).FromXML<AttachDetail>();
                        if (temp != null)
                        {
                            result.Add(temp);
                        }
                    }
                }
            }
            return result;
        }

        #endregion

    }
}

/*
 * Sends patient data upstream. ReferralUpload asks the native bridato library to pick referrals,
 * then uploads each one and raises a progress event. PatQuestUpload builds two gzip-compressed XML
 * documents in temporary files that delete themselves. The first holds blank forms for new
 * patients, and the second holds forms for existing patients whose appointments pass the filters.
 * Each document is read back into a byte array and sent with uploadQuestionnaires, in the order
 * GetTempFile, Generate…XML, ZipAndSendStream, SendData. Both XML documents use the same
 * QuestionnaireData, patID and apptDate layout that the download parser searches for.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using Rallato.Shared.Nondb;
using Rallato.PORep.Misc.SelectPatient;
using Rallato.POAssist;
using Rallato.PORep.Finance;
using Rallato.PORep.FamilyFile;
using Rallato.PORep.Questionaire;
using Rallato.BridaTo.BraroTix.DxConnectApi;
using System.Collections.Generic;

namespace Rallato.BridaTo.BraroTix.UploadFuncs
{
	/// <summary>
	/// One patient appointment chosen for upload. GeneratePatDataList fills only PatId and
	/// apptDate.
	/// </summary>
	public class PatDat
	{
		public int PatId;
		public string PatGuid;
		public DateTime apptDate;
	}

    /// <summary>
    /// Uploads referrals that the native bridato library selects for sync, reporting progress per
    /// item.
    /// </summary>
    public class ReferralUpload
    {
        /// <summary>
        /// Starts as null. GetErrorString appends log lines to it, so text builds up across
        /// failures.
        /// </summary>
        private string m_errorString = null;
        private int m_totalNumReferrals = 0;
        private int m_numReferrals = 0;

        /// <summary>
        /// The native call fills two parallel arrays. Index i holds a patient id and its referral
        /// id.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("bridato.dll")]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        static extern bool BRIDATO_SelectReferralsForSync(int[] a_PatArray, int[] a_RefArray);

        /// <summary>
        /// Called with a zero window handle, so the native side is given no owner window.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("bridato.dll")]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        static extern bool UploadReferrals(int a_PatID, int a_RefID, IntPtr a_hWnd);

        public string ErrorString
        {
            get { return m_errorString; }
        }
        public int TotalNumberReferrals
        {
            get { return m_totalNumReferrals; }
        }

        public int NumberReferralsUploaded
        {
            get { return m_numReferrals; }
        }

        public delegate void RefUploadProgressHandler(int a_numerator, int a_denominator);

        public event RefUploadProgressHandler ProgressCallback;

        public ReferralUpload()
        {

        }

        /// <summary>
        /// Returns true when the native selection reports false, because nothing is uploaded. The
        /// first failed upload returns false and skips the rest.
        /// </summary>
        public bool Upload()
        {
            // Fixed 1000-entry buffers. A zero referral id ends the list, so at most 1000
            // referrals are handled per call.
            int[] RefArray = new int[1000];
            int[] PatArray = new int[1000];
            int numRefs = 0;

            bool bRet = BRIDATO_SelectReferralsForSync(PatArray, RefArray);
            if (bRet)
            {
                //loop over the array populated through the dll to get our total num of ref.s
                for (int i = 0; i < 1000; i++)
                {
                    // For example, RefArray {5, 9, 0, …} gives numRefs = 2.
                    if (RefArray[i] == 0)
                        break;
                    numRefs++;
                }
                //run through our loop again and upload the referrals.
                m_totalNumReferrals = numRefs;
                for (int i = 0; i < numRefs; i++)
                {
                    if (ProgressCallback != null)
                    {
                        // Raised before each upload. Two referrals report (1,2) and then (2,2).
                        ProgressCallback(i + 1, numRefs);
                    }

                    // The error text comes from bridato.log, not from the return value.
                    bRet = UploadReferrals(PatArray[i], RefArray[i], IntPtr.Zero);
                    if (!bRet)
                    {
                        // The log's text is added to whatever m_errorString already holds.
                        GetErrorString();
                        return false;
                    }
                    else
                        m_numReferrals++;
                }
            }
            return true;
        }
        /// <summary>
        /// Appends every line of bridato.log onto the existing error string with no separators.
        /// </summary>
        private void GetErrorString()
        {
            try
            {
                StreamReader sr = new StreamReader(RegFuncs.GetDatabasePath() + "bridato.log");
                while (sr.Peek() >= 0)
                {
                    m_errorString += sr.ReadLine();
                }
            }
            catch (Exception e)
            {
                m_errorString = e.Message;
            }
        }
    }

	

	/// <summary>
	/// Uploads questionnaires using filter values taken as strings at construction. The ALL
	/// sentinel turns off a filter.
	/// </summary>
	internal class PatQuestUpload
	{
		private string m_errorString = String.Empty;
		private string m_patTo;
		private string m_patFrom;
		private DateTime m_apptDateFrom;
		private DateTime m_apptDateTo;
		private string m_primProv;
		private string m_apptProv;
		private string m_billingTypes;
		private string m_newQuests;
		private string m_existQuests;
		private bool m_uploadResponses;
		private string m_existQuestMsg;
		private string m_newQuestMsg;
		private bool m_isOverride;
		/// <summary>
		/// The provider and billing filters also accept a plain "ALL". The name range filter checks
		/// only this bracketed form.
		/// </summary>
		private const string ALL = "<ALL>";
        private int m_questUploads = 0;

        public string ErrorString
		{
			get
			{ return m_errorString; }
		}

        public int NumberQuestUploads
        {
            get { return m_questUploads; }
        }

		/// <summary>
		/// Both date strings go through Convert.ToDateTime, so text that cannot be parsed throws
		/// FormatException at construction.
		/// </summary>
		public PatQuestUpload(string patTo, string patFrom, string apptDateFrom, string apptDateTo, string primProv, string apptProv, 
							  string billingTypes, string newQuests, string existQuests, bool uploadResponses, string existQuestMsg, string newQuestMsg)
		{
			m_patTo = patTo;
			m_patFrom = patFrom;
			m_apptDateFrom = Convert.ToDateTime(apptDateFrom);
			m_apptDateTo = Convert.ToDateTime(apptDateTo);
			m_primProv = primProv;
			m_apptProv = apptProv;
			m_billingTypes = billingTypes;
			m_newQuests = newQuests;
			m_existQuests = existQuests;
			m_uploadResponses = uploadResponses;
			m_existQuestMsg = existQuestMsg;
            m_newQuestMsg = newQuestMsg;
		}

		/// <summary>
		/// Disposes the service after the upload, and switches to override mode so per-form upload
		/// counts are logged.
		/// </summary>
		public bool UploadQuests()
		{
			IdentServices.IdentServices UploadService = new IdentServices.IdentServices();
            bool result = false;

            using (UploadService)
            {
                WebRscRecord webRscRecord = new WebRscRecord("-PR-");

                m_isOverride = true;

                result = UploadQuests(UploadService, webRscRecord.UserId, webRscRecord.Password);
            }
            return result;
		}

        //Get a temp file that is set to be deleted when done
        private Stream GetTempFile()
        {
            string basePath = RegFuncs.GetDatabasePath();
            Stream uncompressStream = null;
            // CreateNew throws IOException when the name already exists, which triggers another
            // try. After five failures the method returns null, and the GZipStream constructor
            // that follows throws, which UploadQuests catches.
            for (int i = 0; i < 5; i++) //try 5 times incase getting random file name fails.
            {
                var randomFileName = Path.GetRandomFileName();
                var filePath = Path.Combine(basePath, randomFileName);
                try
                {
                    // DeleteOnClose removes the file once the stream closes. FileShare.Delete lets
                    // the file be deleted while it is still open.
                    uncompressStream = new FileStream(filePath,
                                                          FileMode.CreateNew,
                                                          FileAccess.ReadWrite,
                                                          FileShare.Delete,
                                                          bufferSize: 50000,
                                                          options: FileOptions.DeleteOnClose);
                    //if we got here then the file is free and opened for us to read/write
                    break;
                }
                catch (IOException)
                {
                    //problem opening the file, likely because it is in use (unlikely) or createnew failed due to existing file.
                }
            }
            return uncompressStream;
        }
        
		/// <summary>
		/// Runs the new-form upload and then the existing-form upload. The second runs even if the
		/// first fails. The result is true only if both send calls succeed. Any exception is
		/// written to the log with its stack trace, and the method returns false.
		/// </summary>
		public bool UploadQuests(IdentServices.IdentServices a_identService, string l_username, string l_password)
		{
            bool result = false;

            try
            {
                

                bool resultNew = false;
                bool resultExisting = false;

                //Generate the xmlData in a temp File that is set to be deleted when done
                using (Stream uncompressStream = GetTempFile())
                {
                    // The generator leaves the temp stream positioned at its end. ZipAndSendStream
                    // seeks back to the start itself.
                    GenerateNewFormXML(uncompressStream);
                    resultNew = ZipAndSendStream(a_identService, l_username, l_password, uncompressStream);
                    uncompressStream.Close();
                }

                using (Stream uncompressStream2 = GetTempFile())
                {
                    GenerateExistingFormXML(uncompressStream2);
                    resultExisting = ZipAndSendStream(a_identService, l_username, l_password, uncompressStream2);
                    uncompressStream2.Close();
                }

                result = resultNew && resultExisting;

            }
            catch (InsufficientMemoryException Mex)
            {
                // Caught before the general handler so memory pressure triggers a garbage
                // collection before the error is logged.
                System.GC.Collect();
                m_errorString = "There was an error uploading patient questionaires. : " + Mex.Message + "\n" + Mex.StackTrace;
                this.WriteError();

                Console.WriteLine("There was an error uploading patient questionaires. : " + Mex.Message);
                result = false;
            }
            catch (Exception exc)
            {
                m_errorString = "There was an error uploading patient questionaires. : " + exc.Message + "\n" + exc.StackTrace;
                this.WriteError();

                Console.WriteLine("There was an error uploading patient questionaires. : " + exc.Message);
                result = false;
            }
            return result;
		}

        //Groups patients and associated forms
        private void GenerateExistingFormXML(Stream stream)
        {
            WebSyncLogging.LogWebSync("Generating Existing PQ stream", false);

            // leaveOpen is true. Closing compressStream writes the gzip trailer but keeps the temp
            // file open for ZipAndSendStream to read.
            GZipStream compressStream = new GZipStream(stream, CompressionMode.Compress, true);
            // UTF-8 without a byte order mark, so the compressed data begins directly with the XML
            // declaration.
            StreamWriter sw = new StreamWriter(compressStream, new UTF8Encoding(false));

            List<PatDat> qData = GeneratePatDataList(this.m_apptDateFrom, this.m_apptDateTo);

            sw.Write("<?xml version=\"1.0\" encoding=\"utf-8\" ?>\n\r");
            sw.Write("<PatientQuestionnaires>\n\r");
            sw.Write("<formType>PatientOfRecord</formType>\n\r");

            sw.Write(string.Format("<message>{0}</message>\n\r", FormatFuncs.EscapeXML(m_existQuestMsg)));
            foreach (PatDat pData in qData)
            {
                foreach (string s in m_existQuests.Split(new char[] { ',' }))
                {
                    // Empty entries, such as those from a trailing comma, are skipped. A
                    // non-numeric entry throws FormatException out to UploadQuests.
                    if (s != "")
                    {
                        int formId = Convert.ToInt32(s);
                        // Replaces the given id with the FormUniqueId of the first active record.
                        // If no record is active, the given id is kept.
                        foreach (QFormRecord qfr in QFormRecord.LoadByFormId(null, formId))
                        {
                            if (qfr.IsActive)
                            {
                                formId = qfr.FormUniqueId;
                                break;
                            }
                        }

                        string xmlData = string.Empty;
                        try
                        {
                            xmlData = Manager.GetQuestionnaire(formId, pData.PatId);
                        }
                        catch (Exception Ex)
                        {
                            // A failed fetch keeps only the message and still writes the block,
                            // with empty CDATA.
                            m_errorString = Ex.Message;
                        }

                        sw.Write("<QuestionnaireData>\n\r");
                        sw.Write(string.Format("<formUniqueID>{0}</formUniqueID>\n\r", formId.ToString()));
                        sw.Write(string.Format("<patID>{0}</patID>\n\r", pData.PatId));
                        sw.Write(string.Format("<apptDate>{0}</apptDate>\n\r", pData.apptDate));
                        Patient pat;
                        // A patient id of 0 uses a blank Patient, so the name, family and birth
                        // date tags take that object's defaults.
                        if (pData.PatId != 0)
                            pat = new Patient(pData.PatId);
                        else
                            pat = new Patient();

                        sw.Write(string.Format("<famId>{0}</famId>\n\r", pat.FamilyId));
                        sw.Write(string.Format("<firstName>{0}</firstName>\n\r", FormatFuncs.EscapeXML(pat.FirstName)));
                        sw.Write(string.Format("<lastName>{0}</lastName>\n\r", FormatFuncs.EscapeXML(pat.LastName)));
                        sw.Write(string.Format("<dob>{0}</dob>\n\r", pat.BirthDate.ToString()));
                        sw.Write("<!" + "[CDATA[");
                        sw.Write(xmlData);
                        sw.Write("]" + "]>\n\r");
                        sw.Write("</QuestionnaireData>\n\r");
                    }
                }
            }
            sw.Write("</PatientQuestionnaires>\n\r");
            // Flush must come before Close, because text still buffered in the StreamWriter would
            // otherwise never reach the gzip stream.
            sw.Flush();
            compressStream.Close();
            WebSyncLogging.LogWebSync("Done Generating PQ stream", false);
            
            return;
        }

        //Writes all new forms
        private void GenerateNewFormXML(Stream stream)
        {
            WebSyncLogging.LogWebSync("Generating New Forms PQ stream", false);

            GZipStream compressStream = new GZipStream(stream, CompressionMode.Compress, true);
            StreamWriter sw = new StreamWriter(compressStream, new UTF8Encoding(false));

            sw.Write("<?xml version=\"1.0\" encoding=\"utf-8\" ?>\n\r");
            sw.Write("<PatientQuestionnaires>\n\r");
            sw.Write("<formType>new</formType>\n\r");

            sw.Write(string.Format("<message>{0}</message>\n\r", FormatFuncs.EscapeXML(m_newQuestMsg))); 
            foreach (string s in m_newQuests.Split(new char[] { ',' }))
            {
                if (s != "")
                {
                    int formId = Convert.ToInt32(s);
                    // Same mapping as for existing forms: the first active record's FormUniqueId
                    // wins.
                    foreach (QFormRecord qfr in QFormRecord.LoadByFormId(null, formId))
                    {
                        if (qfr.IsActive)
                        {
                            formId = qfr.FormUniqueId;
                            break;
                        }
                    }

                    string xmlData = string.Empty;
                    try
                    {
                        xmlData = Manager.GetBlankQuestionnaire(formId);
                    }
                    catch (Exception Ex)
                    {
                        m_errorString = Ex.Message;
                    }

                    sw.Write("<QuestionnaireData>\n\r");
                    sw.Write(string.Format("<formUniqueID>{0}</formUniqueID>\n\r", formId.ToString()));
                    sw.Write("<patID>0</patID>\n\r");
                    sw.Write("<apptDate></apptDate>\n\r");
                    sw.Write("<!" + "[CDATA[");
                    sw.Write(xmlData);
                    sw.Write("]" + "]>\n\r");
                    sw.Write("</QuestionnaireData>\n\r");
                    m_questUploads++;
                    if (m_isOverride)
                        WebSyncLogging.LogWebSync(m_questUploads.ToString() + " questionnaire(s) expected to upload", false);
                }
            }
            sw.Write("</PatientQuestionnaires>\n\r");
            sw.Flush();
            compressStream.Close();
            WebSyncLogging.LogWebSync("Done Generating PQ stream", false);

            return;
        }
        /// <summary>
        /// The fromDate and toDate arguments are not read. The loop walks each day from
        /// m_apptDateFrom to m_apptDateTo inclusive, so a range from day 1 to day 3 loads three
        /// days, and a start after the end gives an empty list.
        /// </summary>
        private List<PatDat> GeneratePatDataList(DateTime fromDate, DateTime toDate)
        {
            List<PatDat> patData = new List<PatDat>();
            for (DateTime dt = m_apptDateFrom; dt <= m_apptDateTo; dt = dt.AddDays(1))
            {
                foreach (SelectPatientApptRecord spRecord in SelectPatientApptRecord.LoadPatientApptInfoByDate(dt))
                {
                    PatDat p;

                    if (m_patFrom != ALL && m_patTo != ALL)
                    {
                        // The name range check applies only when neither bound is the sentinel.
                        // "Last, First Middle" must sort between the bounds, inclusive, using
                        // String.CompareTo's culture-sensitive ordering.
                        string patName = String.Format("{0}, {1} {2}",
                                                        spRecord.LastName,
                                                        spRecord.FirstName,
                                                        spRecord.MiddleName);
                        if (patName.CompareTo(m_patFrom) < 0 || 
                            patName.CompareTo(m_patTo) > 0)
                            continue;
                    }

                    // The provider filters are substring tests. A list such as "DR1,DR2" matches
                    // provider "DR1" and also any provider code that occurs inside that text. A
                    // null primary provider passes.
                    if (m_primProv != ALL && m_primProv != "ALL")
                    {
                        if (spRecord.Provider != null)
                        {
                            if (!m_primProv.Contains(spRecord.Provider))
                                continue;
                        }
                    }

                    if (m_apptProv != ALL && m_apptProv != "ALL")
                    {
                        if (!m_apptProv.Contains(spRecord.ApptProvider))
                            continue;
                    }

                    if (m_billingTypes != ALL && m_billingTypes != "ALL")
                    {
                        AgingRecord aging;
                        try
                        {
                            aging = new AgingRecord(new SmallPatientRecord(spRecord.PatientId).GuarantorId);
                            // Tests BillingType minus one, as text, against the list by substring.
                            // Any failure to load the guarantor's aging record excludes the
                            // patient.
                            if (!m_billingTypes.Contains(Convert.ToString(aging.BillingType - 1)))
                                continue;
                        }
                        catch
                        {
                            continue;
                        }
                    }

                    p = new PatDat();
                    p.PatId = spRecord.PatientId;
                    // Combines the appointment's calendar date with its time of day.
                    p.apptDate = spRecord.Date.Date.Add(spRecord.ApptTime);

                    if (!patData.Contains(p))
                        patData.Add(p);
                    else
                        p = null;
                }
            }
            return patData;
        }

        /// <summary>
        /// The stream is already gzip-compressed, so this method only copies it into memory. It
        /// uses a single Read call. Data of int.MaxValue bytes or more throws IOException, which
        /// UploadQuests logs.
        /// </summary>
        private bool ZipAndSendStream(IdentServices.IdentServices a_identService, string l_username, string l_password, Stream xmlStream)
        {
            long dataSize = xmlStream.Length;
            if (dataSize < int.MaxValue)
            {
                WebSyncLogging.LogWebSync("Creating PQ upload buffer: " + dataSize, false);
                xmlStream.Seek(0, SeekOrigin.Begin); //move to the begining of the stream to read from.
                byte[] xmlRawBytes = new byte[dataSize]; //big chunk of memory allocated
                xmlStream.Read(xmlRawBytes, 0, (int)dataSize); //copy memory from temp file to data array

                return SendData(a_identService, l_username, l_password, xmlRawBytes);
            }
            else
            {
                throw new IOException("Patient Questionnaire data is too large to upload. Data exceeds to 2GB max");
            }
        }
        
        //Older in-memory variant of ZipAndSendStream
        private bool ZipAndSend(IdentServices.IdentServices a_identService, string l_username, string l_password, string xmlStr)
        {
            WebSyncLogging.LogWebSync("About to use old ZipAndSend", false);
            // ASCIIEncoding replaces every non-ASCII character with '?'.
            ASCIIEncoding ascii = new ASCIIEncoding();
            byte[] xmlRawBytes = new byte[xmlStr.Length];
            xmlRawBytes = ascii.GetBytes(xmlStr);

            MemoryStream dataStream = new MemoryStream();
            // leaveOpen is true, so dataStream can still be read after Close writes the gzip
            // trailer.
            GZipStream compressStream = new GZipStream(dataStream, CompressionMode.Compress, true);
            compressStream.Write(xmlRawBytes, 0, xmlRawBytes.Length);
            compressStream.Close();

            byte[] compData = new byte[dataStream.Length];
            dataStream.Position = 0;
            dataStream.Read(compData, 0, (int)dataStream.Length);

            return SendData(a_identService, l_username, l_password, compData);
        }

        /// <summary>
        /// Any false result from the service becomes one generic error, which is logged and written
        /// to bridato.log.
        /// </summary>
        private bool SendData(IdentServices.IdentServices a_identService, string l_username, string l_password, byte[] compData)
        {
            WebSyncLogging.LogWebSync("Calling questionnaire upload web service", false);
            bool res = a_identService.uploadQuestionnaires(l_username, l_password, compData);
            WebSyncLogging.LogWebSync("Questionnaire upload web service complete", false);

            if (!res)
            {
                m_errorString = "Unable to Upload Patient Questionnaires.";
                WebSyncLogging.LogWebSync(m_errorString, false);
                this.WriteError();
                return false;
            }
            return true;
        }
        /// <summary>
        /// Appends to bridato.log. Unlike the download class, there is no separator between the
        /// timestamp and the message. If the write fails, the IO error message replaces
        /// m_errorString.
        /// </summary>
        private void WriteError()
		{
			try
			{
				using (StreamWriter wr = new StreamWriter(RegFuncs.GetDatabasePath() + "bridato.log", true))
				{
					wr.WriteLine(DateTime.Now.ToString() + m_errorString);
					wr.Close();
				}
			}
			catch (Exception e2)
			{
				m_errorString = e2.Message;
			}

		}
	}
}

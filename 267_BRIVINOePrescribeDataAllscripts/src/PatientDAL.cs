/*
 * Sends patients to the Allscripts partner SOAP service and reads their Continuity of Care Record
 * back. SavePatient maps the local patient onto the service's patient type and, when the patient
 * has no GUID yet, looks up an existing remote record by MRN. It then saves the patient and writes
 * the returned GUID and upload time onto the same Patient object it was given. GetCcr fetches the
 * record by GUID, either whole or from a given time, and deserializes the returned XML into a
 * LocalCCR. Each service call opens its own proxy, closes it on success, and aborts it when an
 * exception is logged and flagged as LocalException.
 */
using System;
using BRIVINO.ePrescribe.Common;
using BRIVINO.ePrescribe.Data.CCR;
using BRIVINO.ePrescribe.Data.Common;
using System.IO;
using System.Xml.Serialization;

namespace BRIVINO.ePrescribe.Data.Allscripts
{
    public class PatientDAL
    {
        /// <summary>
        /// Success is set only for a NONE or SUCCESS status, and is withdrawn when the service
        /// returns no patient and the local patient has no GUID. The caller's Patient is the object
        /// placed in the response, so its PatientGuid and LastUpload change in place.
        /// </summary>
        public SavePatientResponse SavePatient(Patient patient, Site site, ProductType productType, OperatingMode opMode)
        {
            SavePatientResponse response = new SavePatientResponse();
            AllscriptsPartnerService.PatientID alsPatientId = null;

            using (var proxy = WebServiceUtility.GetPartnerProxy(opMode))
            {
                try
                {
                    AllscriptsPartnerService.AuthHeader header = WebServiceUtility.GetAllscriptsHeader(productType, opMode);
                    AllscriptsPartnerService.Patient allPatient = GetAllscriptsPatient(patient, site.LicenseId);
                    
                    //If the PatientGuid is empty, they are brand new, but we need to ensure we are not overwriting 
                    //an existing 2.7 patient. If a 2.7 patient exists with this MRN, use the allscripts guid.
                    if (patient.PatientGuid == Guid.Empty)
                    {
                        // A match found by license and MRN replaces the MRN-based identifier with
                        // the GUID the service returned; LicenseID stays as GetAllscriptsPatient
                        // set it.
                        alsPatientId = GetPossibleAllscriptsReplacement(proxy, header, allPatient.LicenseID, allPatient.MRN);
                        if(alsPatientId != null)
                        {
                            allPatient.PatientID.Type = AllscriptsPartnerService.PatientIDType.GUID; 
                            allPatient.PatientID.Value = alsPatientId.Value;
                        }
                        else
                        {
                            // With no match, the identifier stays MRN-based under the site's
                            // license, which is the same as what GetAllscriptsPatient already set.
                            allPatient.PatientID.LicenseID = allPatient.LicenseID;
                            allPatient.PatientID.Type = AllscriptsPartnerService.PatientIDType.MRN;
                            allPatient.PatientID.Value = patient.MRN;
                        }
                    }

                    TraceLog.LogInformation("Allscripts.PatientDAL.SavePatient: Calling save patient...");
                    TraceLog.LogInformation("firstname:" + allPatient.FirstName + ", lastname:" + allPatient.LastName + ", PatientId.Type:" + allPatient.PatientID.Type +
                        ", PatientId.Value:" + allPatient.PatientID.Value + ", LicenseID:" + allPatient.PatientID.LicenseID);
                    AllscriptsPartnerService.Response result = proxy.SavePatient(header, allPatient);
                    TraceLog.LogInformation("Allscripts.PatientDAL.SavePatient: ...completed.");
                    TraceLog.LogInformation(result.Message);
                    
                    // Messages are built from the status and any error block, then logged at a
                    // level chosen by their code, before the status decides success.
                    response.ResponseMessages = ResponseMessageProcessor.GetPatientResponseMessages(result);
                    ResponseMessageProcessor.LogAllMessages(response.ResponseMessages, "PatientDAL.SavePatient");
                    
                    switch (result.Status)
                    {
                        case AllscriptsPartnerService.ResponseStatus.NONE:
                        case AllscriptsPartnerService.ResponseStatus.SUCCESS:
                            response.Success = true;
                            response.Patient = patient;
                            // When the service returns a patient, its GUID string overwrites the
                            // local one; new Guid throws on a malformed string, which lands in the
                            // catch below and sets LocalException.
                            if (result.Patient != null)
                            {
                                if (result.Patient.PatientGUID != null && result.Patient.PatientGUID != "")
                                {
                                    response.Patient.PatientGuid = new Guid(result.Patient.PatientGUID);
                                    TraceLog.LogInformation(string.Format("{0} {1} [{2}]", patient.FirstName, patient.LastName, response.Patient.PatientGuid));
                                    TraceLog.LogInformation(string.Format("MRN from Allscripts: {0}", response.Patient.MRN));
                                }
                                else
                                {
                                    TraceLog.LogWarning("PatientDAL.SavePatient: No Guid returned, \"response.Patient != null\" but response.PatientGUID empty or null");
                                }
                            }
                            else
                            {
                                // No patient came back: a patient that already had a GUID still
                                // counts as saved, but a new patient without one is failed and its
                                // messages are replaced by a single CRITICAL entry.
                                if (patient.PatientGuid == Guid.Empty)
                                {
                                    response.Success = false;
                                    TraceLog.LogError("PatientDAL.SavePatient: No GUID returned, \"response.Patient == null\" and patient.PatientGUID is EMPTY");
                                    response.ResponseMessages.Clear();
                                    response.ResponseMessages.Add(new ResponseMessage("CRITICAL", "No unique id provided."));
                                }
                                else
                                {
                                    TraceLog.LogWarning("PatientDAL.SavePatient: No Guid returned, \"response.Patient == null\" and patient.PatientGUID is not EMPTY");
                                }
                            }
                            // The upload time is stamped in UTC even when the branch above set
                            // Success back to false.
                            response.Patient.LastUpload = DateTime.UtcNow;
                            break;
                                
                        // A merged result is only logged; Success stays false and no Patient is
                        // set on the response.
                        case AllscriptsPartnerService.ResponseStatus.PATIENT_MERGED:
                            TraceLog.LogWarning("Merged Patient Result");
                            break;
                    }
                    proxy.Close();
                }
                catch (Exception e)
                {
                    // Any exception, from the proxy call or the GUID parse, sets LocalException
                    // and leaves Success false; Abort drops the channel instead of the orderly
                    // Close used on success.
                    TraceLog.LogError("Error calling SavePatient web service.", e);
                    response.LocalException = true;
                    if (proxy != null)
                    {
                        proxy.Abort();
                    }
                }
            }

            return response;
        }

        /// <summary>
        /// Looks up a patient by license and MRN and returns the service's identifier for it. It
        /// returns null when the lookup throws or when the reply has no patient. A CRITICAL_ERROR
        /// status is only logged as a warning, not treated as a failure, so a new MRN simply yields
        /// null.
        /// </summary>
        private AllscriptsPartnerService.PatientID GetPossibleAllscriptsReplacement(AllscriptsPartnerService.PartnerSvcSoapClient proxy, AllscriptsPartnerService.AuthHeader header, string licenseId, string mrn)
        {
            AllscriptsPartnerService.PatientID patId = new AllscriptsPartnerService.PatientID();
            AllscriptsPartnerService.Response alsResponse = null;

            patId.LicenseID = licenseId;
            patId.Type = AllscriptsPartnerService.PatientIDType.MRN;
            patId.Value = mrn;

            try
            {
                alsResponse = proxy.GetPatient(header, patId);

                if (alsResponse.Status == AllscriptsPartnerService.ResponseStatus.CRITICAL_ERROR)
                {
                    TraceLog.LogWarning("Critical Error while trying to obtain new patient - This may not be an error if the patient is truly new to Allscripts");
                    TraceLog.LogWarning(alsResponse.Message);

                    // The match is on the exact message text, so only that wording triggers the
                    // extra error log; the result still depends on whether a patient object came
                    // back.
                    if(alsResponse.Message.Contains("ePrescribe cannot uniquely identify the patient. There is more than one patient with this MRN and license."))
                    {
                        TraceLog.LogError("There are multiple versions of this user registered with Allscripts. Please contact Northwind Support to fix this.");
                    }
                }
            }
            catch (Exception ex)
            {
                TraceLog.LogError("Exception thrown while trying to obtain AllscriptsPatient");
                TraceLog.LogError(ex.Message);
            }


            // Exceptions above were swallowed, so alsResponse can still be null here.
            if(alsResponse == null || alsResponse.Patient == null)
            {
                return null;
            }
            else
            {
                return alsResponse.Patient.PatientID;
            }
        }

        /// <summary>
        /// Returns null when the service gives no CCR text, including after a failed call;
        /// otherwise it parses the XML into a ContinuityOfCareRecord and wraps it. A malformed
        /// document makes Deserialize throw, and that exception is not caught here.
        /// </summary>
        public LocalCCR GetCcr(Patient patient, Site site, ProductType productType, DateTime fromDateTime, OperatingMode opMode)
        {
            LocalCCR localCCR = null;
            // store the return value as a string and deserialize it (external calls do not support complex/inherited types)
            CcrResponse swResponse = GetCcrResponse(patient, site, productType, fromDateTime, opMode);

            if (!string.IsNullOrWhiteSpace(swResponse.CcrXml))
            {
                // the XML will deserialize into a .NET CCR object, but not a LocalCCR object
                ContinuityOfCareRecord ccr;
                XmlSerializer deserializer = new XmlSerializer(typeof(ContinuityOfCareRecord));
                using (StringReader stringReader = new StringReader(swResponse.CcrXml))
                {
                    ccr = (ContinuityOfCareRecord)deserializer.Deserialize(stringReader);
                }
                // pass the CCR object to the LocalCCR constructor to get a LocalCCR object
                localCCR = new LocalCCR(ccr);
            }

            return localCCR;
        }

        /// <summary>
        /// Identifies the patient by its PatientGuid under the site's license, so it relies on the
        /// GUID that SavePatient writes onto the patient.
        /// </summary>
        private CcrResponse GetCcrResponse(Patient patient, Site site, ProductType productType, DateTime fromDateTime, OperatingMode opMode)
        {
            var response = new CcrResponse();

            using (var proxy = WebServiceUtility.GetPartnerProxy(opMode))
            {
                try
                {
                    AllscriptsPartnerService.AuthHeader header = WebServiceUtility.GetAllscriptsHeader(productType, opMode);
                    AllscriptsPartnerService.Response result;
                    TraceLog.LogInformation("Allscripts.PatientDAL.GetPatient: Calling get patient...");
                    AllscriptsPartnerService.PatientID patientId = new AllscriptsPartnerService.PatientID();
                    patientId.Type = AllscriptsPartnerService.PatientIDType.GUID;
                    patientId.LicenseID = site.LicenseId.ToString();
                    patientId.Value = patient.PatientGuid.ToString();

                    // MinValue means no starting time and calls GetPatient; any other time goes to
                    // GetPatientFromDateTime.
                    if (fromDateTime == DateTime.MinValue)
                    {
                        result = proxy.GetPatient(header, patientId);
                    }
                    else
                    {
                        // Local and Unspecified times are converted to UTC before sending;
                        // ToUniversalTime treats Unspecified as local time, so a value already in
                        // UTC must carry DateTimeKind.Utc or it will be shifted.
                        if (fromDateTime.Kind != DateTimeKind.Utc)
                        {
                            fromDateTime = fromDateTime.ToUniversalTime();
                        }
                        result = proxy.GetPatientFromDateTime(header, patientId, fromDateTime);
                    }
                    TraceLog.LogInformation("Allscripts.PatientDAL.GetPatient: ...completed.");
                    TraceLog.LogInformation(result.Message);

                    response.ResponseMessages = ResponseMessageProcessor.GetPatientResponseMessages(result);
                    ResponseMessageProcessor.LogAllMessages(response.ResponseMessages, "PatientDAL.GetPatientCCR");

                    // Only NONE and SUCCESS set Success; CcrXml stays null if no patient came
                    // back, and GetCcr turns that into a null result.
                    switch (result.Status)
                    {
                        case AllscriptsPartnerService.ResponseStatus.NONE:
                        case AllscriptsPartnerService.ResponseStatus.SUCCESS:
                            response.Success = true;
                            if (result.Patient != null)
                            {
                                response.CcrXml = result.Patient.CCR;
                            }
                            break;
                    }
                    proxy.Close();

                }
                catch (Exception e)
                {
                    TraceLog.LogError("Error calling GetPatient web service.", e);
                    response.LocalException = true;
                    if (proxy != null)
                    {
                        proxy.Abort();
                    }
                }
            }

            return response;
        }

        /// <summary>
        /// Copies the local patient's demographics into the service type under the given license,
        /// identifying the patient by GUID when it has one and by MRN otherwise. Zip is trimmed and
        /// so must not be null; MiddleName goes into MiddleInitial, and the other fields are copied
        /// as they are.
        /// </summary>
        private AllscriptsPartnerService.Patient GetAllscriptsPatient(Patient patient, Guid licenseGuid)
        {
            AllscriptsPartnerService.Patient result = new AllscriptsPartnerService.Patient();

            result.FirstName = patient.FirstName;
            result.MiddleInitial = patient.MiddleName;
            result.LastName = patient.LastName;
            result.Gender = patient.Gender;
            result.DateOfBirth = patient.DOB;
            result.Address1 = patient.Address1;
            result.Address2 = patient.Address2;
            result.City = patient.City;
            result.State = patient.State;
            result.ZIPCode = patient.Zip.Trim();
            result.Phone = patient.Phone;
            result.MRN = patient.MRN;
            result.SSN = patient.SSN;
            result.LicenseID = licenseGuid.ToString();
            result.PatientID = new AllscriptsPartnerService.PatientID();
            if (patient.PatientGuid != Guid.Empty)
            {
                result.PatientID.Type = AllscriptsPartnerService.PatientIDType.GUID;
                result.PatientID.Value = patient.PatientGuid.ToString();
                result.PatientGUID = patient.PatientGuid.ToString();
                result.PatientID.LicenseID = licenseGuid.ToString();
            }
            else
            {
                result.PatientID.Type = AllscriptsPartnerService.PatientIDType.MRN;
                result.PatientID.Value = patient.MRN;
                result.PatientID.LicenseID = licenseGuid.ToString();
            }

            return result;
        }
    }
}

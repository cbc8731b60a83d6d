/*
 * Maps between the CCR document classes and flat local records for one patient. The constructor
 * that takes a ContinuityOfCareRecord reads the record's body into medication, allergy and problem
 * lists through three private readers. Those readers use actor lookups to find the prescribing
 * user and the pharmacy name, and the patient itself is not read from the record. ToXml goes the
 * other way: it writes only the patient's demographics and address into a new record and
 * serializes it with XmlSerializer. Dates that end in UTC midnight are converted back to universal
 * time when read, so a date-only value keeps its calendar day.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using System.Linq;
using BRIVINO.ePrescribe.Data.CCR;
using BRIVINO.ePrescribe.Common;

namespace BRIVINO.ePrescribe.Data.Common
{
    public class LocalCCR
    {
        /// <summary>
        /// ToXml reads the name, birth date, gender and address from this; both constructors leave
        /// it as a new, empty Patient.
        /// </summary>
        public Patient Patient;
        public List<Medication> Medications;
        public List<Allergy> Allergies;
        public List<Problem> Problems;
        /// <summary>
        /// Used for both the creation timestamp and the birth date that ToXml writes.
        /// </summary>
        private const string CcrDateFormat = "yyyy-MM-ddTHH:mm:ssZ";
        /// <summary>
        /// Marks date-only values sent as UTC midnight; the readers look for it to decide whether
        /// to convert the parsed DateTime back to universal time.
        /// </summary>
        private const string UTC_MIDNIGHT = "T00:00:00Z";

        public LocalCCR()
        {
            Patient = new Patient();
            Medications = new List<Medication>();
            Allergies = new List<Allergy>();
            Problems = new List<Problem>();
        }

        /// <summary>
        /// Each reader expects ccr.Body to be present; a list stays empty when its body section is
        /// null.
        /// </summary>
        public LocalCCR(ContinuityOfCareRecord ccrRecord)
        {
            Patient = new Patient();
            Medications = GetMedicationList(ccrRecord);
            Allergies = GetAllergyList(ccrRecord);
            Problems = GetProblemsList(ccrRecord);
        }

        /// <summary>
        /// Builds a fresh record on each call, so the document id and creation time differ between
        /// calls on the same object; medications, allergies and problems are not written.
        /// </summary>
        public string ToXml()
        {
            var ccr = new ContinuityOfCareRecord
            {
                CCRDocumentObjectID = Guid.NewGuid().ToString(),
                Language = new CodedDescriptionType() { Text = "English" },
                Version = "V1.0",
                DateTime = new DateTimeType()
                {
                    ExactDateTime = System.DateTime.UtcNow.ToString(CcrDateFormat),
                    Type = new CodedDescriptionType() { Text = "CCR Creation DateTime" },
                }
            };
            

            //Add Patient
            var patientId = String.Format("Patient.{0}", Guid.NewGuid());
            // The patient entry and the actor share one generated id, "Patient." plus a new Guid,
            // and that shared id is what links the two in the record.
            ccr.Patient = new ContinuityOfCareRecordPatient[1];
            ccr.Patient[0] = new ContinuityOfCareRecordPatient { ActorID = patientId };

            var ccrActors = new List<ActorType>();
            var patientActor = new ActorType { ActorObjectID = patientId, Item = new ActorTypePerson() };
            
            // The person item of the actor; the birth date, gender and name are all set on it.
            var dob = ((ActorTypePerson)(patientActor.Item));
            dob.DateOfBirth = new DateTimeType { ApproximateDateTime = new CodedDescriptionType { Text = this.Patient.DOB.ToString(CcrDateFormat) } };
            dob.Gender = new CodedDescriptionType();
            // Matching is exact and case-sensitive, so only "M" and "F" map to a gender; lower
            // case, null or anything else becomes "Unknown".
            switch (this.Patient.Gender)
            {
                case "M":
                    dob.Gender.Text = "Male";
                    break;
                case "F":
                    dob.Gender.Text = "Female";
                    break;
                default:
                    dob.Gender.Text = "Unknown";
                    break;
            }

            dob.Name = new ActorTypePersonName
            {
                    CurrentName = new PersonNameType 
                    { 
                        Given = new string[] { this.Patient.FirstName }, 
                        Family = new string[] { this.Patient.LastName }, 
                        Middle = new string[] { this.Patient.MiddleName } 
                    }
            };

            // Writes a single mailing address, copying the patient's fields as they are, including
            // nulls.
            patientActor.Address = new ActorTypeAddress[1];
            patientActor.Address[0] = new ActorTypeAddress();
            patientActor.Address[0].Line1 = this.Patient.Address1;
            patientActor.Address[0].Line2 = this.Patient.Address2;
            patientActor.Address[0].City = this.Patient.City;
            patientActor.Address[0].State = this.Patient.State;
            patientActor.Address[0].PostalCode = this.Patient.Zip;
            patientActor.Address[0].Type = new CodedDescriptionType();
            patientActor.Address[0].Type.Text = "Mail"; 

            ccrActors.Add(patientActor);

            ccr.Actors = ccrActors.ToArray();

            // Serializes into an in-memory string; the writer is closed only after its text has
            // been read.
            var ccrSerializer = new XmlSerializer(ccr.GetType());
            var writer = new StringWriter();
            
            ccrSerializer.Serialize(writer, ccr);

            var xmlResult = writer.ToString();
            writer.Close();
            writer.Dispose();

            return xmlResult;
        }

        /// <summary>
        /// Builds one Problem per body problem and skips those whose status is "Entered In Error".
        /// A status other than Active or Inactive, or no status at all, leaves Active at its
        /// default.
        /// </summary>
        private List<Problem> GetProblemsList(ContinuityOfCareRecord ccr)
        {
            var problemsList = new List<Problem>();

            if (ccr.Body.Problems != null)
            {
                foreach (var ccrProblem in ccr.Body.Problems)
                {
                    var problem = new Problem();

                    if (ccrProblem.Status != null)
                    {
                        switch (ccrProblem.Status.Text)
                        {
                            case "Entered In Error":
                                // Inside the switch, continue moves on to the next problem, so
                                // this entry is never added.
                                continue;
                            case "Active":
                                problem.Active = true;
                                break;
                            case "Inactive":
                                problem.Active = false;
                                break;
                        }
                    }

                    problem.Description = ccrProblem.Description == null ? string.Empty : ccrProblem.Description.Text;
                    // The CCR object id must be a Guid string; otherwise the Guid constructor
                    // throws and the whole load fails.
                    problem.ePrescribeId = new Guid(ccrProblem.CCRDataObjectID);
                    problem.Type = ccrProblem.Type == null ? string.Empty : ccrProblem.Type.Text;

                    if (ccrProblem.DateTime != null)
                    {
                        // Takes the first date typed "Onset"; the lookup expects every date entry
                        // to have a Type.
                        var onsetDate = ccrProblem.DateTime.FirstOrDefault(date => date.Type.Text == "Onset");                        
                        if (onsetDate != null)
                        {
                            // Uses the exact value when it is present and reads the approximate
                            // text only when the exact value is null.
                            var date = onsetDate.ExactDateTime ?? onsetDate.ApproximateDateTime.Text;
                            if (!string.IsNullOrEmpty(date))
                            {
                                var onset = Convert.ToDateTime(date);
                                // Convert.ToDateTime turns a value ending in "Z" into local time,
                                // so a date-only onset sent as T00:00:00Z would fall on the
                                // previous evening west of UTC; converting back restores UTC
                                // midnight. Values without the marker are kept as parsed.
                                problem.Onset = date.IndexOf(UTC_MIDNIGHT) > 0 ? onset.ToUniversalTime() : onset;
                            }
                        }                        
                    }

                    if (ccrProblem.Description != null && ccrProblem.Description.Code != null)
                    {
                        // When several codes share a coding system, the last one wins.
                        foreach (var code in ccrProblem.Description.Code)
                        {
                            switch (code.CodingSystem)
                            {
                                case "ICD9-CM":
                                    problem.ICD9 = code.Value;
                                    break;
                                case "ICD10-CM":
                                    problem.ICD10 = code.Value;
                                    break;
                            }
                        }
                    }
                    problemsList.Add(problem);
                }
            }            

            return problemsList;
        }

        /// <summary>
        /// Builds one Medication per body medication with no status filter. Unlike the problem
        /// reader, it reads most nested parts (sources, dates, product, strength, quantity,
        /// directions, refills, duration) by index with no null checks, so each of them must be
        /// present.
        /// </summary>
        private List<Medication> GetMedicationList(ContinuityOfCareRecord ccr)
        {
            var medicationList = new List<Medication>();

            if (ccr.Body.Medications != null)
            {
                foreach (var ccrMedication in ccr.Body.Medications)
                {
                    var medication = new Medication();
                    medication.ePrescribeId = new Guid(ccrMedication.CCRDataObjectID);

                    foreach (var source in ccrMedication.Source)
                    {
                        // Only the first actor and first role of each source are checked; a later
                        // matching source overwrites the prescribing user.
                        if (source.Actor[0].ActorRole[0].Text == "Prescribed User")
                        {
                            medication.PrescribedUserGuid = GetPrescribedUser(ccr.Actors, source.Actor[0].ActorID);
                        }
                    }

                    DateTime date;
                    foreach (var ccrDate in ccrMedication.DateTime)
                    {
                        var utcAppendix = UTC_MIDNIGHT;
                        // Prescription Date and Prescription Sent Date both set PrescriptionDate,
                        // so whichever comes later in the list wins.
                        switch (ccrDate.Type.Text)
                        {
                            case "Expiration Date":
                                date = Convert.ToDateTime(ccrDate.ExactDateTime);
                                // Same UTC midnight rule as for problem onsets: a value that
                                // contains T00:00:00Z after its first character is converted back
                                // to universal time.
                                medication.ExpirationDate = (ccrDate.ExactDateTime.IndexOf(utcAppendix) <= 0) ? date : date.ToUniversalTime();
                                break;
                            case "Prescription Date":
                            case "Prescription Sent Date":
                                date = Convert.ToDateTime(ccrDate.ExactDateTime);
                                medication.PrescriptionDate = (ccrDate.ExactDateTime.IndexOf(utcAppendix) <= 0) ? date : date.ToUniversalTime();
                                break;

                            case "End Date":
                                date = Convert.ToDateTime(ccrDate.ExactDateTime);
                                medication.EndDate = (ccrDate.ExactDateTime.IndexOf(utcAppendix) <= 0) ? date : date.ToUniversalTime();
                                break;
                        }
                    }

                    medication.SetMedicationStatus(ccrMedication.Status.Text);

                    var productName = ccrMedication.Product[0].ProductName.Text;
                    var strength = ccrMedication.Product[0].Strength[0].Value;
                    var strengthUOM = ccrMedication.Product[0].Strength[0].Units.Unit;
                    var qtyUOM = ccrMedication.Quantity[0].Units.Unit;
                    var qty = ccrMedication.Quantity[0].Value;

                    if (ccrMedication.Product[0].ProductName.Code != null)
                    {
                        foreach (var productCode in ccrMedication.Product[0].ProductName.Code)
                        {
                            switch (productCode.CodingSystem)
                            {
                                case "NDC":
                                    medication.NdcCode = productCode.Value;
                                    break;
                                case "Medispan PAR ID":
                                    medication.MedispanParId = productCode.Value;
                                    break;
                                case "Transmission Method":
                                    medication.SetTransmissionStatus(productCode.Value);
                                    break;
                                case "ICD9-CM":
                                    medication.IDC9Code = productCode.Value;
                                    break;
                            }
                        }
                    }

                    medication.Strength = strength;
                    // Joins the product name, strength and strength unit with spaces; a strength
                    // of "10" and a unit of "mg" give "<product name> 10 mg".
                    medication.MedicationName = string.Format("{0} {1} {2}", productName, strength, strengthUOM);
                    medication.StringthUOM = strengthUOM;
                    medication.MedicationForm = ccrMedication.Product[0].Form[0].Text;
                    medication.Route = ccrMedication.Directions[0].Route[0].Text;
                    medication.SigText = ccrMedication.Directions[0].Description.Text;
                    medication.Refills = ccrMedication.Refills[0].Number[0];
                    // Drops a trailing decimal point followed by two or more zeros, so "30.00"
                    // becomes "30" while "2.50" is left as it is.
                    qty = System.Text.RegularExpressions.Regex.Replace(qty, @"\.00+$", string.Empty);
                    // A whole number is passed through int, so "030" becomes "30"; anything that
                    // does not parse, such as "2.50", is kept as text.
                    medication.Quantity = Int32.TryParse(qty, out int number) ? number.ToString() : qty;
                    medication.QuantityUOM = qtyUOM;
                    // Throws if the first duration value is not a number.
                    medication.DaysOfSupply = Convert.ToInt32(ccrMedication.Directions[0].Duration[0].Value);
                    
                    if (medication.PharmacyComments == "DAW")
                    {                        
                        medication.DAW = true;
                    }
                    else if (ccrMedication.FulfillmentInstructions != null)
                    {
                        // Only the first fulfillment instruction is read, and DAW is set only when
                        // its text is exactly "DAW".
                        medication.PharmacyComments = (string)ccrMedication.FulfillmentInstructions[0].Text;
                        if (medication.PharmacyComments == "DAW")
                        {
                            medication.DAW = true;
                        }
                    }

                    // Looked up by the medication's Guid, so this relies on ePrescribeId having
                    // been set above.
                    medication.PharmacyName = GetPharmacyName(ccr.Actors, medication.ePrescribeId);
                    medicationList.Add(medication);
                }
            }

            return medicationList;
        }

        /// <summary>
        /// Builds one Allergy per alert whose status text is not "Entered in error" and whose
        /// description is not "No Known Allergies"; both comparisons are exact and case-sensitive.
        /// </summary>
        private List<Allergy> GetAllergyList(ContinuityOfCareRecord ccr)
        {
            var allergyList = new List<Allergy>();
            if (ccr.Body.Alerts != null)
            {
                foreach (var ccrAlertEntry in ccr.Body.Alerts.Where(alert => !alert.Status.Text.Equals("Entered in error")))
                {                    
                    if (!ccrAlertEntry.Description.Text.Equals("No Known Allergies"))
                    {
                        var allergy = new Allergy();
                        allergy.ePrescribeId = new Guid(ccrAlertEntry.CCRDataObjectID);

                        if (ccrAlertEntry.DateTime != null)
                        {
                            DateTime date;
                            foreach (var ccrDate in ccrAlertEntry.DateTime)
                            {
                                var utcAppendix = UTC_MIDNIGHT;
                                switch (ccrDate.Type.Text)
                                {
                                    case "End Date":
                                        date = Convert.ToDateTime(ccrDate.ExactDateTime);
                                        allergy.EndDate = (ccrDate.ExactDateTime.IndexOf(utcAppendix) <= 0) ? date : date.ToUniversalTime();
                                        break;

                                    case "Start Date":
                                        date = Convert.ToDateTime(ccrDate.ExactDateTime);
                                        allergy.StartDate = (ccrDate.ExactDateTime.IndexOf(utcAppendix) <= 0) ? date : date.ToUniversalTime();
                                        break;
                                }
                            }
                        }

                        allergy.Type = ccrAlertEntry.Type.Text;
                        allergy.MedicationName = ccrAlertEntry.Agent[0].Products[0].Product[0].ProductName.Text;
                        allergy.ClassName = ccrAlertEntry.Agent[0].Products[0].Type.Text;

                        if (ccrAlertEntry.Agent[0].Products[0].Product[0].ProductName.Code != null)
                        {
                            foreach (var productCode in ccrAlertEntry.Agent[0].Products[0].Product[0].ProductName.Code)
                            {
                                switch (productCode.CodingSystem)
                                {
                                    case "SNOMED":
                                        allergy.MedicationSnomed = productCode.Value;
                                        break;
                                    case "Medispan PAR ID":
                                        allergy.MedicationParId = productCode.Value;
                                        break;
                                    case "ICD9":
                                        allergy.MedicationICD9 = productCode.Value;
                                        break;
                                    case "ICD10":
                                        allergy.MedicationICD10 = productCode.Value;
                                        break;
                                    case "RXNORM":
                                        allergy.MedicationRxNormCode = productCode.Value;
                                        break;
                                }
                            }
                        }

                        // Expects the product group's description to have at least one code.
                        allergy.MedicationParClassId = ccrAlertEntry.Agent[0].Products[0].Description.Code[0].Value;

                        // Reactions (AdverseEvent)

                        if (ccrAlertEntry.Reaction != null)
                        {
                            // Reset to empty only when reactions exist, so with no reactions the
                            // field stays null.
                            allergy.Reaction = "";
                            foreach (var ccrReaction in ccrAlertEntry.Reaction)
                            {
                                // Separators go only between entries, so "Hives" followed by
                                // "Rash" gives "Hives~Rash".
                                if (allergy.Reaction.Length > 0)
                                {
                                    allergy.Reaction += "~";
                                }
                                allergy.Reaction += ccrReaction.Description.Text;
                            }
                        }

                        // The second and third sources hold the creating and updating users. The
                        // "Person." prefix is removed and the rest is parsed as a Guid, so at
                        // least three sources are needed and their ids must parse.
                        allergy.CreatedUserGuid = new Guid(ccrAlertEntry.Source[1].Actor[0].ActorID.Replace("Person.", string.Empty));
                        allergy.UpdatedUserGuid = new Guid(ccrAlertEntry.Source[2].Actor[0].ActorID.Replace("Person.", string.Empty));
                        // Any status other than exactly "Active" marks the allergy inactive.
                        allergy.Active = ccrAlertEntry.Status.Text.Equals("Active");

                        allergyList.Add(allergy);
                    }
                }
            }

            return allergyList;
        }

        /// <summary>
        /// Returns the "User ID" of the actor whose object id contains actorId, or Guid.Empty if
        /// none matches. The match is a substring test, and each later match overwrites the result,
        /// with Guid.Empty when TryParse fails.
        /// </summary>
        private Guid GetPrescribedUser(ActorType[] actors, string actorId)
        {
            var prescribedUser = Guid.Empty;

            foreach (var actor in actors)
            {
                if (actor.ActorObjectID.Contains(actorId))
                {
                    foreach (var id in actor.IDs)
                    {
                        if (id.Type.Text == "User ID")
                        {
                            Guid.TryParse(id.ID, out prescribedUser);
                        }
                    }
                }
            }

            return prescribedUser;
        }

        /// <summary>
        /// Works like GetPrescribedUser but returns the "User Name" id as text, or an empty string.
        /// </summary>
        private string GetPrescribedUserName(ActorType[] actors, string actorId)
        {
            var prescribedUsername = string.Empty;

            foreach (var actor in actors)
            {
                if (actor.ActorObjectID.Contains(actorId))
                {
                    foreach (var id in actor.IDs)
                    {
                        if (id.Type.Text == "User Name")
                        {
                            prescribedUsername = id.ID;
                        }
                    }
                }
            }

            return prescribedUsername;
        }

        /// <summary>
        /// Finds an information-system actor of type "Pharmacy" whose object id contains the
        /// medication Guid in its default lower-case, hyphenated form; the last match wins, and an
        /// empty string means none was found.
        /// </summary>
        private string GetPharmacyName(ActorType[] actors, Guid medicationGuid)
        {
            var parmacyName = "";

            foreach (var actor in actors)
            {
                if (actor.ActorObjectID.Contains(medicationGuid.ToString()) && 
                    actor.Item is ActorTypeInformationSystem)
                {
                    var pharmacyActor = (ActorTypeInformationSystem)actor.Item;
                    if (pharmacyActor.Type == "Pharmacy")
                    {
                        parmacyName = pharmacyActor.Name;
                    }
                }
            }

            return parmacyName;
        }
    }
}

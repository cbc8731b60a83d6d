/*
 * Defines the JSON shapes of a lab case and a referral received from the remote service, and
 * imports them into the Open Dental database. ImportCase first resolves the lab. It then either
 * inserts an Open Dental lab case plus a linking LabCase record keyed by domain, lab id and case
 * id, or updates the lab case that record already points to. Patient, appointment and provider are
 * set only when they can be matched. ImportReferral inserts a referral attachment and its linking
 * record only when no link exists yet. Both log start and completion in a finally block, so
 * completion is logged even on early return or exception.
 */
using VALDETIA.Common;
using Newtonsoft.Json;
using OpenDentBusiness;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace VALDETIA.OD.Sync.Core
{
    /// <summary>
    /// Case payload read by ImportCase; every import overwrites the lab case fields built from it.
    /// </summary>
    public class BridgeCase
    {
        /// <summary>
        /// PmId carries the Open Dental patient number as text; ImportCase uses it only if
        /// long.TryParse accepts it.
        /// </summary>
        public class PatientElement
        {
            [JsonProperty("id")]
            public int Id { get; set; }
            [JsonProperty("pm_id")]
            public string PmId { get; set; }
        }

        public class ProcedureElement
        {
            /// <summary>
            /// GetCaseSummary reads only attributes whose Type is "TEETH" and Name is "Teeth",
            /// treating Value as a comma-separated tooth list.
            /// </summary>
            public class AttributeElement
            {
                [JsonProperty("type")]
                public string Type { get; set; }
                [JsonProperty("name")]
                public string Name { get; set; }
                [JsonProperty("value")]
                public string Value { get; set; }
                [JsonProperty("value_name")]
                public string ValueName { get; set; }
            }

            /// <summary>
            /// Unlike the other ids in these payloads, a procedure id is kept as a string.
            /// </summary>
            [JsonProperty("id")]
            public string Id { get; set; }
            [JsonProperty("code")]
            public string Code { get; set; }
            [JsonProperty("units")]
            public int Units { get; set; }
            [JsonProperty("name")]
            public string Name { get; set; }

            [JsonProperty("attributes")]
            public AttributeElement[] Attributes { get; set; }
        }

        [JsonProperty("id")]
        public int Id { get; set; }
        [JsonProperty("add_date")]
        public DateTime AddDate { get; set; }
        [JsonProperty("lab_id")]
        public int LabId { get; set; }
        [JsonProperty("send_to_lab_date")]
        public DateTime SendToLabDate { get; set; }

        /// <summary>
        /// Has no JsonProperty, so Newtonsoft binds it by its default name matching against the
        /// property name.
        /// </summary>
        public PatientElement Patient { get; set; }
        /// <summary>
        /// When null, ImportCase skips appointment matching and leaves AptNum as it is.
        /// </summary>
        [JsonProperty("patient_appointment_date")]
        public DateTime? PatientAppointmentDate { get; set; }
        /// <summary>
        /// Sent as the "id" parameter of the remote "provider_get" request to find the matching
        /// Open Dental provider.
        /// </summary>
        [JsonProperty("provider_id")]
        public int ProviderId { get; set; }
        [JsonProperty("procedures")]
        public ProcedureElement[] Procedures { get; set; }
    }

    public class BridgeReferral
    {
        public class ReferralElement
        {
            public class PatientElement
            {
                [JsonProperty("id")]
                public int Id { get; set; }
                [JsonProperty("first_name")]
                public string FirstName { get; set; }
                [JsonProperty("last_name")]
                public string LastName { get; set; }
                [JsonProperty("external_id")]
                public string ExternalId { get; set; }
                [JsonProperty("pm_id")]
                public string PmId { get; set; }
            }

            /// <summary>
            /// Backing field for AddDate, always holding a value whose Kind is Utc.
            /// </summary>
            private DateTime _addDate;

            [JsonProperty("id")]
            public int Id { get; set; }
            [JsonProperty("practice_id")]
            public int PracticeId { get; set; }
            [JsonProperty("specialist_id")]
            public int SpecialistId { get; set; }
            [JsonProperty("status")]
            public string Status { get; set; }
            [JsonProperty("specialist_provider_id")]
            public string SpecialistProviderId { get; set; }

            [JsonProperty("patient")]
            public PatientElement Patient { get; set; }
            [JsonProperty("add_date")]
            public DateTime AddDate
            {
                get => _addDate;
                // Rebuilds the value with Kind set to Utc without converting it, and drops
                // fractions of a second: 10:30:45.678 of any kind is stored as 10:30:45 Utc.
                set
                {
                    _addDate = new DateTime(
                        value.Year, value.Month, value.Day,
                        value.Hour, value.Minute, value.Second,
                        DateTimeKind.Utc
                    );
                }
            }
        }

        [JsonProperty("referral")]
        public ReferralElement Referral { get; set; }
        [JsonProperty("rallatoSourceId")]
        public object RallatoSourceId { get; set; }
    }

    partial class Program
    {
        /// <summary>
        /// Creates or updates one Open Dental lab case from a remote case. The link between the two
        /// is the LabCase record looked up by domain, lab id and case id, so the same remote case
        /// imported twice updates rather than duplicates.
        /// </summary>
        public static async Task ImportCase(BridgeCase @case, CancellationToken ct)
        {
            var tag = "ImportCase";
            try
            {
                PrintInfo($"{tag}: starting");

                var ra = RemoteApp.Local;

                // find the lab to insert the case into
                var domain = await ra.TokenSource.Domain(ct);
                // An unknown lab is only logged and returns normally, so the process still exits
                // with 0.
                Laboratory odLab = Laboratories.GetOneVALDETIA(domain, @case.LabId);
                if (odLab == null)
                {
                    PrintError($"Unknown lab {@case.LabId}");
                    return;
                }

                // find any currently existing cases
                // insert or edit, depending on whether or not it already exists
                LabCase valdetiaCase = LabCases.GetOneVALDETIA(domain, @case.LabId, @case.Id);
                // No linking record yet, so a new lab case is inserted and then linked.
                if (valdetiaCase == null)
                {
                    var odCase = new OpenDentBusiness.LabCase
                    {
                        LaboratoryNum = odLab.LaboratoryNum,
                        DateTimeCreated = @case.AddDate,
                        DateTimeSent = @case.SendToLabDate,
                        Instructions = GetCaseSummary(@case),
                    };

                    // A missing or non-numeric PmId leaves the case without patient and
                    // appointment; it is not treated as an error.
                    if (@case.Patient?.PmId != null &&
                        long.TryParse(@case.Patient.PmId, out var patNum))
                    {
                        var odPat = Patients.GetPat(patNum);
                        if (odPat != null)
                        {
                            odCase.PatNum = odPat.PatNum;
                        }

                        // An appointment is linked only when exactly one appointment of that
                        // patient falls on that day; with none or with two on the same day AptNum
                        // stays unset.
                        if (odPat != null && @case.PatientAppointmentDate != null)
                        {
                            // The day is taken from the appointment date as given and compared
                            // with AptDateTime as stored.
                            var apptDate = @case.PatientAppointmentDate.Value.Date;
                            var appts = Appointments
                                .GetForPeriodList(apptDate, apptDate)
                                .Where(a => a.PatNum == odPat.PatNum &&
                                            a.AptDateTime.Date == apptDate.Date)
                            ;
                            if (appts.Count() == 1)
                            {
                                odCase.AptNum = appts.First().AptNum;
                            }
                        }
                    }

                    // The remote provider's ExternalId is matched against provider Abbr in Open
                    // Dental; the first match wins, and no match leaves ProvNum unset.
                    var provReq = new RemoteAppGetRequest<RemoteAppProviderGetResponse>(
                        "provider_get",
                        new RolePractice()
                    );
                    var provResp = await ra.Send(
                        provReq, new Dictionary<string, string>
                        {
                            { "id", @case.ProviderId.ToString() },
                        },
                        ct
                    );
                    if (provResp.ExternalId != null)
                    {
                        var odProv = Providers
                            .GetAll()
                            .Where(p => p.Abbr == provResp.ExternalId)
                            .FirstOrDefault();
                        if (odProv != null)
                        {
                            odCase.ProvNum = odProv.ProvNum;
                        }
                    }

                    // The linking record is written after the insert because it needs the new lab
                    // case number.
                    var caseNum = OpenDentBusiness.LabCases.Insert(odCase);
                    valdetiaCase = new LabCase
                    {
                        LabCaseNum = caseNum,
                        VALDETIADomain = Domains.FromDomain(domain),
                        VALDETIALab = @case.LabId,
                        VALDETIAId = @case.Id,
                    };
                    LabCases.Insert(valdetiaCase);
                }
                else
                {
                    // Update path: the lab case is found through the stored link.
                    var odCase = OpenDentBusiness.LabCases.GetOne(valdetiaCase.LabCaseNum);
                    // If the linked lab case no longer exists, the import ends without recreating
                    // it or removing the link.
                    if (odCase == null)
                    {
                        return;
                    }

                    // Lab, dates and instructions are overwritten on every import, so edits made
                    // to them in Open Dental do not survive.
                    odCase.LaboratoryNum = odLab.LaboratoryNum;
                    odCase.DateTimeCreated = @case.AddDate;
                    odCase.DateTimeSent = @case.SendToLabDate;
                    odCase.Instructions = GetCaseSummary(@case);

                    if (@case.Patient?.PmId != null &&
                        long.TryParse(@case.Patient.PmId, out var patNum))
                    {
                        var odPat = Patients.GetPat(patNum);
                        if (odPat != null)
                        {
                            odCase.PatNum = odPat.PatNum;
                        }

                        // AptNum == 0 keeps an appointment link that already exists; only an
                        // unlinked case gets a new match.
                        if (odPat != null && odCase.AptNum == 0 && @case.PatientAppointmentDate != null)
                        {
                            var apptDate = @case.PatientAppointmentDate.Value.Date;
                            var appts = Appointments
                                .GetForPeriodList(apptDate, apptDate)
                                .Where(a => a.PatNum == odPat.PatNum &&
                                            a.AptDateTime.Date == apptDate.Date)
                            ;
                            if (appts.Count() == 1)
                            {
                                odCase.AptNum = appts.First().AptNum;
                            }
                        }
                    }

                    var provReq = new RemoteAppGetRequest<RemoteAppProviderGetResponse>(
                        "provider_get",
                        new RolePractice()
                    );
                    var provResp = await ra.Send(
                        provReq, new Dictionary<string, string>
                        {
                            { "id", @case.ProviderId.ToString() },
                        },
                        ct
                    );
                    if (provResp.ExternalId != null)
                    {
                        var odProv = Providers
                            .GetAll()
                            .Where(p => p.Abbr == provResp.ExternalId)
                            .FirstOrDefault();
                        if (odProv != null)
                        {
                            odCase.ProvNum = odProv.ProvNum;
                        }
                    }

                    // Patient and provider are changed only when a match was found; otherwise
                    // their earlier values are written back unchanged.
                    OpenDentBusiness.LabCases.Update(odCase);
                }
            }
            finally
            {
                PrintInfo($"{tag}: completed");
            }
        }

        /// <summary>
        /// Builds the lab case instructions as the procedure names joined by ", ", each followed by
        /// its teeth in parentheses when present. Procedures "Crown" with teeth "A,B" and "Bridge"
        /// without teeth give "Crown (a, b), Bridge", where a and b are whatever the tooth filter
        /// returns for A and B. A null procedure list yields null instructions.
        /// </summary>
        private static string GetCaseSummary(BridgeCase @case)
        {
            if (@case.Procedures == null)
            {
                return null;
            }

            return string.Join(
                ", ",
                @case.Procedures.Select(p =>
                {
                    if (p.Attributes != null)
                    {
                        // Only the first matching attribute is used; DefaultIfEmpty with
                        // FirstOrDefault yields null when none matches.
                        var teeth = p.Attributes
                            .Where(a => a.Type == "TEETH" && a.Name == "Teeth")
                            .Select(t => t.Value)
                            .DefaultIfEmpty()
                            .FirstOrDefault();
                        // Null or empty teeth fall through to the plain procedure name.
                        if (!string.IsNullOrEmpty(teeth))
                        {
                            // Entries are split on commas without trimming, so any spaces around
                            // them reach the filter as they are.
                            var filteredTeeth = teeth
                                .Split(',')
                                .Select(tooth => ToothFilter.FdiToUniversal.Filter(tooth, false));
                            return
                                $"{p.Name} ({string.Join(", ", filteredTeeth)})";
                        }
                    }
                    return p.Name;
                })
            );
        }

        /// <summary>
        /// Inserts an Open Dental referral attachment for a remote referral the first time it is
        /// seen; a referral that is already linked is left unchanged.
        /// </summary>
        public static async Task ImportReferral(BridgeReferral bridgeReferral, CancellationToken ct)
        {
            var tag = "ImportReferral";
            try
            {
                PrintInfo($"{tag}: starting");

                var ra = RemoteApp.Local;
                var domain = await ra.TokenSource.Domain(ct);

                var user = await ra.UserInfo;
                var referral = bridgeReferral.Referral;
                // Referrals for another practice are skipped silently; int.Parse throws if the
                // user's parent id is not numeric.
                if (referral.PracticeId != int.Parse(user.VALDETIAParentId))
                    return;

                // The link is keyed by domain, referral id, practice id and specialist id.
                var existing = RefAttaches.GetOneVALDETIA(domain, referral.Id, referral.PracticeId, referral.SpecialistId);
                if (existing == null)
                {
                    // long.TryParse also returns false for a null PmId, so a missing patient
                    // throws here and the process exits with 1.
                    if (!long.TryParse(referral.Patient?.PmId, out var pmPatNum))
                        throw new Exception("invalid patient ID format");

                    var pat = Patients.GetPat(pmPatNum);
                    if (pat == null)
                        throw new Exception("invalid/unknown patient ID");

                    Referral v = null;
                    // Without a specialist provider id the lookup uses 0; a non-numeric one makes
                    // int.Parse throw.
                    if (referral.SpecialistProviderId != null)
                        v = Referrals.GetOneVALDETIA(domain, referral.SpecialistId, int.Parse(referral.SpecialistProviderId));
                    else
                        v = Referrals.GetOneVALDETIA(domain, referral.SpecialistId, 0);
                    // The specialist must already exist as a synced Referral, otherwise the import
                    // fails rather than creating one.
                    if (v == null)
                        throw new Exception("valdetia specialist not yet synced into OD");

                    // Recorded as an outgoing referral, with the remote status mapped by
                    // VALDETIAToOpenDentalStatus.
                    var refAttach = new OpenDentBusiness.RefAttach
                    {
                        ReferralNum = v.ReferralNum,
                        RefDate = referral.AddDate,
                        RefType = ReferralType.RefTo,
                        RefToStatus = RefAttach.VALDETIAToOpenDentalStatus(referral.Status),
                        PatNum = pat.PatNum,
                        Note = "VALDETIA",
                    };
                    OpenDentBusiness.RefAttaches.Insert(refAttach);

                    // Reads RefAttachNum from the inserted object so the link points at the new
                    // attachment.
                    var valdetiaRefAttach = new RefAttach
                    {
                        RefAttachNum = refAttach.RefAttachNum,
                        VALDETIADomain = Domains.FromDomain(domain),
                        VALDETIAId = referral.Id,
                        VALDETIAPracticeId = referral.PracticeId,
                        VALDETIASpecialistId = referral.SpecialistId,
                    };
                    RefAttaches.Insert(valdetiaRefAttach);

                    // Writes the new attachment number to stdout with no newline; log lines go to
                    // stderr, so this is the only stdout output of an import.
                    Console.Write(refAttach.RefAttachNum);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                PrintInfo($"{tag}: completed");
            }
        }
    }
}

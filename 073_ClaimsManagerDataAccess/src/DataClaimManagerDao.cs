/*
 * Loads claims sent within a date window, plus per-claim attachments and procedures. LoadClaims
 * runs one joined query mapped onto ClaimQueryData and turns each row into a ClaimModel. It then
 * issues one status query per claim to fill in the latest update date and status. Fields the query
 * does not supply, such as NPI, TIN, control and reference numbers and procedure date, start as
 * empty strings or DateTime.MinValue. The last successful result is kept in an instance field, and
 * the shared static logger records failures before they are rethrown.
 */
using ClaimsManager.Core;
using ClaimsManager.Entities;
using Rallato.Common;
using Rallato.Common.Claims;
using Rallato.Common.Patient;
using Rallato.POAssist;
using Rallato.POAssist.Progress.Items;
using Rallato.Persist;
using Rallato.Persist.Common;
using Brivino.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ClaimsManager.DataAccess
{
    public class DataClaimManagerDao : IClaimManagerDAO 
    {
        /// <summary>
        /// Counts attachments per target id in a subquery, coalescing to 0 for claims with none.
        /// Keeps claim types 1 and 2, drops status 2, and takes claims sent within the inclusive
        /// range or never sent. The two placeholders are the range start, then the end.
        /// </summary>
        public static readonly string LoadAllClaimsQuery = "SELECT coalesce(a.cnt,0 ) as attachmentCount,  claim.claimId, claim.provId, claim.patId, claim.dateSent, claim.resentDate,  claim.InsuredId, claim.partialPaidFlag, claim.dateOfClaim, claim.InsType, claim.renderprovid, claim.payrscid, claim.TotalBilled, claim.primClaimId, claim.prOtherInsId, claim.insCreatedFirst, claim.primClaimId, claim.ClaimType, eob.rallatoClaimId,  insd.insplanid, insd.idnum,  pat.firstname, pat.MI, pat.lastname, pat.birthdate,  carrier.insCoName, carrier.PayerId, carrier.Phone, subscriber.birthdate subbirthdate, subscriber.firstname subfirstname, subscriber.MI submi, subscriber.lastname sublastname FROM admin.claim claim LEFT JOIN (Select Count(*) as cnt, targetid FROM admin.eAttach group By targetId) a ON a.targetId = claim.claimid LEFT JOIN admin.patient pat ON pat.patId = claim.patId LEFT JOIN  admin.patient subscriber ON subscriber.patId = claim.InsPartyId LEFT JOIN  admin.InsCarrier carrier ON claim.insId = carrier.InsId LEFT JOIN  admin.insured insd ON claim.insuredId = insd.insuredId LEFT JOIN  admin.eobClaim eob ON claim.claimId = eob.rallatoClaimId WHERE claim.ClaimType IN (2, 1) AND claim.Status<> 2 AND  ((claim.dateSent >= ? AND claim.dateSent <= ?) OR claim.dateSent IS NULL)";

        /// <summary>
        /// Newest row first, so callers read only the first row to get the latest status.
        /// </summary>
        public static readonly string UpdatedDatesQuery = "SELECT csnl.statusDateTime, csnl.noteStatus FROM admin.ClaimStatusNoteLink csnl WHERE csnl.claimId = ?ORDER BY csnl.statusDateTime DESC";

       
        public static readonly string ClaimAttachmentsQuery = "SELECT eAttach.CreateDate, eAttach.X12Id FROM admin.eAttach eAttach WHERE eAttach.targetId = ? ";


        public static ILog log { get; set; }

        /// <summary>
        /// Shared by all row conversions in this instance.
        /// </summary>
        private DataAccessHelper helper = new DataAccessHelper();

        /// <summary>
        /// Holds the last successful load. When a load fails, LoadClaims rethrows and this list
        /// keeps the previous results.
        /// </summary>
        private List<ClaimModel> claimModels = new List<ClaimModel>();

        public DataClaimManagerDao()
        {
            log = Logging.MakeLogger<DataClaimManagerDao>();
            
        }

        /// <summary>
        /// Exceptions are logged and then rethrown to the caller.
        /// </summary>
        public List<ClaimModel> LoadClaims(DateTime dateFrom, DateTime dateTo, IConnection connection)
        {
            try
            {
                claimModels = LoadAllClaimManager(dateFrom, dateTo, connection);
            }
            catch (Exception ex)
            {
                string msg = "Exception thrown in DataClaimManagerDao.LoadClaims: " + ex.Message;
                // Appends the inner exception's message when there is one.
                msg += ex.InnerException != null ? " - " + ex.InnerException.Message : "";
                log.Error(msg);
                Console.WriteLine(ex.Message);
                // A bare throw keeps the original stack trace.
                throw;
            }

            return claimModels;
        }

        private List<ClaimModel> LoadAllClaimManager(DateTime dateFrom, DateTime dateTo, IConnection connection)
        {
            // The values fill the query's two placeholders in this order: start date first, end
            // date second.
            SPParamTuple[] parameters = { new SPParamTuple("datefrom", dateFrom),
                new SPParamTuple("dateto", dateTo)
            };
            var query = LoadAllClaimsQuery;

            // A null result from the mapper becomes an empty list, so LoadUpdatedDates always
            // receives a list.
            var claims = connection.ExecuteSQLQuerySelect<ClaimQueryData>(query, parameters)?.Select(result => ConvertToClaimModel(result)).ToList() ?? new List<ClaimModel>();
            // Runs a separate query for each claim, so round trips grow with the number of claims
            // loaded.
            LoadUpdatedDates(claims, connection);

            return claims;
        }

        private ClaimModel ConvertToClaimModel(ClaimQueryData data)
        {
            int claimId = GetProcedureLinkedClaimId(data);
            
            // HasAttachments comes from the coalesced count, so a claim without attachments maps
            // to false. EOBReceived is true when the joined eob claim id is nonzero. IsPreAuth is
            // true only for the Preauthorize claim type.
            var claimModel = new ClaimModel
            {
                HasAttachments = data.AttachmentCount > 0,
                AttachmentStatus = (int)EClaimAttachmentStatus.Unknown,
                BillingProviderID = data.ProvId,
                CarrierName = data.CarrierName,
                ClaimId = data.ClaimId,
                ClaimControlNumber = string.Empty,
                ClaimDate = data.DateOfClaim,
                BilledAmount = data.BilledAmount,
                EOBReceived = HasEob(data.RallatoClaimId),
                InsuranceId = data.InsurancePlanId,
                InsuranceType = data.InsType,
                NPI = string.Empty,
                PartiallyPaid = data.PartialPaidFlag,
                PatId = data.PatId,
                PatientDOB = data.PatientDOB,
                PatientName = FormatName(data.PatientFirstName, data.PatientMi, data.PatientLastName),
                PayorId = data.PayerId,
                PayorPhone = data.Phone?.FormatPhone(),
                PayerReferenceNumber = string.Empty,
                PayToProviderID = data.PayToProviderId,
                ProcedureDate = DateTime.MinValue,
                ResentDate = data.ResentDate,
                RenderingProviderID = data.RenderingProviderId,
                SubmittedDate = data.DateSent,
                Subscriber = FormatName(data.SubscriberFirstName, data.SubscriberMi, data.SubscriberLastName),
                SubscriberDOB = data.SubscriberDOB,
                SubscriberId = data.SubscriberId,
                TIN = string.Empty,
                UpdatedDate = DateTime.MinValue,
                PrimaryInsuranceClaimId = claimId,
                IsPreAuth = data.ClaimType == EClaimType.Preauthorize
                
            };

            return claimModel;
        }

        /// <summary>
        /// Chooses which claim id links the procedures, based on the insurance type and which
        /// insurance was created first. Example: a SecondaryDentalClaim whose InsCreatedFirst is
        /// Dental returns PrimClaimId, and the same claim otherwise returns PrOtherInsId. A null
        /// row, a PrimaryMedicalClaim or any unlisted type gives 0.
        /// </summary>
        private int GetProcedureLinkedClaimId(ClaimQueryData data)
        {
            if (data == null)
            {
                return 0;
            }
            switch (data.InsType)
            {
                case EClaimInsType.PrimaryMedicalClaim:
                default:
                    return 0;
                case EClaimInsType.PrimaryDentalClaim:
                    return data.InsCreatedFirst == EClaimInsCreatedFirst.Dental ? data.ClaimId : data.PrOtherInsId;
                case EClaimInsType.SecondaryDentalClaim:
                    return data.InsCreatedFirst == EClaimInsCreatedFirst.Dental ? data.PrimClaimId : data.PrOtherInsId;
                case EClaimInsType.Tertiary:
                    return data.InsCreatedFirst == EClaimInsCreatedFirst.Dental ? data.PrOtherInsId : data.ClaimId;
                case EClaimInsType.Quaternary:
                    return data.InsCreatedFirst == EClaimInsCreatedFirst.Dental ? data.PrOtherInsId : data.PrimClaimId;
            }
        }

        /// <summary>
        /// Builds "Last, First M." from trimmed parts, adding a separator only when something
        /// precedes it. Example: (" Ann", "b", "Lee ") gives "Lee, Ann b."; a blank last name gives
        /// "Ann b."; all parts blank give an empty string.
        /// </summary>
        private string FormatName(string firstName, string mi, string lastName)
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.Append(lastName?.Trim());
            if (!string.IsNullOrWhiteSpace(firstName))
            {
                string csTemp = stringBuilder.Length > 0 ? ", " + firstName.Trim() : firstName.Trim();
                stringBuilder.Append(csTemp);
            }
            if (!string.IsNullOrWhiteSpace(mi))
            {
                string csTemp = stringBuilder.Length > 0 ? " " + mi.Trim() + "." : mi.Trim() + ".";
                stringBuilder.Append(csTemp);
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Only the first, newest row is used: its first column becomes UpdatedDate and its second
        /// the numeric ClaimStatus. Claims with no rows keep UpdatedDate at DateTime.MinValue and
        /// ClaimStatus unchanged.
        /// </summary>
        private void LoadUpdatedDates(List<ClaimModel> claimModels, IConnection connection)
        {
            foreach (var claimModel in claimModels)
            {
                SPParamTuple[] parameters = { new SPParamTuple("ClaimId", claimModel.ClaimId) };
                List<object> result = connection.ExecuteSQLQuerySelect(UpdatedDatesQuery, parameters);
                if (result != null && result.Count > 0)
                {
                    List<object> updatedDates = result[0] as List<object>;
                    claimModel.UpdatedDate = helper.DateTimeFromObject(updatedDates[0]);
                    claimModel.ClaimStatus = Convert.ToInt32(updatedDates[1]);
                }
            }
        }

        /// <summary>
        /// Groups attachment rows by parsed creation date and lists the type names sent on each
        /// date. Example: rows (d1, 3), (d1, 16), (d2, 8) give d1 with Prescription and Radiology
        /// Films, then d2 with Diagnostic Report. Groups keep the order in which their dates first
        /// appear.
        /// </summary>
        public List<ClaimAttachmentModel> LoadClaimAttachments(int claimId, IConnection connection)
        {
            var claimAttachmentModels = new List<ClaimAttachmentModel>();

            SPParamTuple[] parameters = { new SPParamTuple("ClaimId", claimId) };
            List<object> result = connection.ExecuteSQLQuerySelect(ClaimAttachmentsQuery, parameters);

            // Rows that are not lists are skipped. A null date becomes DateTime.MinValue and is
            // grouped with any other such rows.
            var groupedData = result.OfType<IList<object>>().GroupBy(obj => helper.DateTimeFromObject(obj[0]));

            // A row with no second column yields null, which Convert.ToInt32 turns into 0 and
            // therefore an empty type name.
            claimAttachmentModels = groupedData
                .Select(g => new ClaimAttachmentModel
                {
                    DateSent = g.Key,
                    Types = g.Select(v => GetAttachmentType(Convert.ToInt32(v.ElementAtOrDefault(1)))).ToList()
                }).ToList();

            return claimAttachmentModels;
        }

        /// <summary>
        /// Codes 1 to 18 map to fixed display names; any other code returns an empty string.
        /// </summary>
        private string GetAttachmentType(int type)
        {
            var csReturn = string.Empty;

            switch (type)
            {
                case 1:
                    csReturn = "Support Data for Verification";
                    break;
                case 2:
                    csReturn = "Admission Summary";
                    break;
                case 3:
                    csReturn = "Prescription";
                    break;
                case 4:
                    csReturn = "Physician Order";
                    break;
                case 5:
                    csReturn = "Referral Form";
                    break;
                case 6:
                    csReturn = "Certification";
                    break;
                case 7:
                    csReturn = "Dental Models";
                    break;
                case 8:
                    csReturn = "Diagnostic Report";
                    break;
                case 9:
                    csReturn = "Discharge Summary";
                    break;
                case 10:
                    csReturn = "Explanation of Benefits";
                    break;
                case 11:
                    csReturn = "Models";
                    break;
                case 12:
                    csReturn = "Operative Note";
                    break;
                case 13:
                    csReturn = "Support Data for Claim";
                    break;
                case 14:
                    csReturn = "Periodontal Charts";
                    break;
                case 15:
                    csReturn = "Prosthetics or Orthotic Certification";
                    break;
                case 16:
                    csReturn = "Radiology Films";
                    break;
                case 17:
                    csReturn = "Radiology Reports";
                    break;
                case 18:
                    csReturn = "Report of Tests and Analysis Report";
                    break;
            }
            return csReturn;
        }

        /// <summary>
        /// Loads the procedures for the given claim id and converts each one, keeping their order.
        /// </summary>
        public List<ProcedureModel> GetProcedureModels(int primaryInsuranceClaimId, EClaimInsType insType, IConnection connection)
        {
            var list = new Claim(primaryInsuranceClaimId).LoadProcedures(connection);
            var procedureList = new List<ProcedureModel>();

            foreach (var procedure in list)
            {
                 procedureList.Add(ConvertToProcedureModelFromProcedureContainer(procedure));
            }

            return procedureList;
        }

        /// <summary>
        /// InsPaid is the primary insurance's paid amount, and the tooth or area text is passed
        /// through unchanged.
        /// </summary>
        private ProcedureModel ConvertToProcedureModelFromProcedureContainer(ProcedureContainer procedure)
        {
            var procedureModel = new ProcedureModel
            {
                Amount = procedure.Amount,
                ProcedureDate = procedure.Date,
                Tooth_Surface = procedure.ToothString,
                InsPaid = procedure.PrimInsurancePaidAmount,
                ProcedureCode = procedure.AdaCode
            };

            return procedureModel;
        }

        

        /// <summary>
        /// Returns false for DBNull or zero. Any other value must be a boxed int, because the
        /// unboxing cast throws otherwise.
        /// </summary>
        private bool HasEob(object obj)
        {
            if(obj is DBNull || (int)obj == 0)
            {
                return false;
            }

            return true;
        }

        
    }
}

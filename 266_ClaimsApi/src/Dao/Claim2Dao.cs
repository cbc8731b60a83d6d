/*
 * Reads claim, patient, insurance, procedure and note data through an IConnection and shapes it
 * into strings, tuples, dictionaries and DTOs for claim serialization. Most methods run one query
 * and return a default when no row comes back: an empty string, 0, zeros, or an empty collection
 * or DTO. The tooth helpers work as a unit. LoadMissingTeeth gets the patient's latest dentition
 * bytes, keeps only teeth that the dentition shows in use, and maps each tooth number to a key and
 * a missing or extracted code.
 */
using ClaimsApi.Dto;
using Rallato.Common.Claims;
using Rallato.PORep.Claims;
using Rallato.PORep.Referral;
using Rallato.POAssist;
using Rallato.Common;
using Rallato.Common.Progress;
using Rallato.Persist.Common;
using System;
using System.Collections.Generic;
using Rallato.Persist.Common.Helpers;

namespace ClaimsApi.Dao
{
    /// <summary>
    /// Collects and maps data from database for an EDI 837
    /// </summary>
    /// <remarks>
    /// This component does not follow the traditional TDTP, Transaction, Data Access, Persistant Object layers.
    /// This is because it is a serialization component which does not specifically rebuild the object.
    ///
    /// It pulls the claim data and sends it to Dto, which was designed for serialization.
    /// </remarks>
    public class Claim2Dao : ClaimsApi.Dao_Interfaces.IClaim2Dao
    {
        // Source of Payments constants - NOTE: This is different then those in PelneroInsurance.
        private const byte SOF_NONE = 0x00;
        /// <summary>
        /// Only LoadOtherInsuranceInfo uses these codes, to work out the benefits-assigned and
        /// information-release flags.
        /// </summary>
        private const byte SOF_ASN_OF_BENEFITS = 0x02;
        private const byte SOF_REL_OF_INFO = 0x03;
        private const byte SOF_BOTH = 0x01;
        /// <summary>
        /// The noteType value that LoadUnusualServicesNote uses to pick a claim note from
        /// admin.fullNotes.
        /// </summary>
        private const int NOTE_INSCLAIM = 11;

        public string LoadPreSubmissionDate(IConnection connection)
        {
            // Uses the database server's clock, not the local machine's, and formats it with the
            // region-specific date format.
            var date = connection.GetServerTime();

            return date.ToString(RegionSpecificStringGetter.GetDateFormat());
        }

        public IClaim Load(int claimId, IConnection connection)
        {
            var claim= new Claim();
            claim.Load(claimId, connection);
            return claim;
        }

        public ClmInfoRecord LoadClaimInfo(int claimInfoId, IConnection connection)
        {
            return new ClmInfoRecord(claimInfoId, connection);
        }

        public string LoadInsurancePayerIdFromClaimId(int claimId, IConnection connection)
        {
            string payerId = string.Empty;
            // Joins carriers to claims on insid. When no row matches, the method returns an empty
            // string.
            var queryList = connection.ExecuteSQLQuerySelect($"select ic.payerid from admin.InsCarrier ic Left Join admin.claim c on c.insid = ic.InsId where c.claimId = {claimId}");

            if (queryList.Count > 0)
            {
                payerId = (string)queryList[0];
            }

            return payerId;
        }

        public ReferralRecord LoadReferral(int referralId, IConnection connection)
        {
            return new ReferralRecord(referralId, connection);
        }

        public Tuple<byte, byte, byte, byte> GetPatientRelationships(int patientId, IConnection connection)
        {
            // Starts as four zeros, so a patient with no row returns all zeros.
            var results = Tuple.Create((byte)0, (byte)0, (byte)0, (byte)0);

            foreach (List<object> result in connection.ExecuteSQLQuerySelect($"select primInsRel, secInsRel, primMedInsRel, secMedInsRel from Admin.patient where patid = {patientId} "))
            {
                // A value that does not parse as a byte leaves that field at 0 instead of
                // throwing.
                byte.TryParse(result[0].ToString(), out byte primInsRel);
                byte.TryParse(result[1].ToString(), out byte secInsRel);
                byte.TryParse(result[2].ToString(), out byte primMedInsRel);
                byte.TryParse(result[3].ToString(), out byte secMedInsRel);
                // If the query returns more than one row, the last row read wins.
                results = Tuple.Create(primInsRel, secInsRel, primMedInsRel, secMedInsRel);
            }

            return results;
        }

        /// <summary>
        /// Each tuple holds adjustment group, reason, amount and itemized flag, in that order. The
        /// list is sorted by group, and a null query result gives an empty list.
        /// </summary>
        public List<Tuple<int, string, decimal, int>> LoadAdjustments(int claimId, IConnection connection)
        {
            List<Tuple<int, string, decimal, int>> result = new List<Tuple<int, string, decimal, int>>();
            var queryResult = connection.ExecuteSQLQuerySelect($"select claimadjgroup, claimadjreason, claimadjamount, itemizedflag from admin.ClaimAdjReason where claimid = {claimId} ORDER BY claimAdjGroup");


            if (queryResult != null)
            {
                foreach (List<object> row in queryResult)
                {
                    result.Add(Tuple.Create(Convert.ToInt32(row[0]), Convert.ToString(row[1]), Convert.ToDecimal(row[2]), Convert.ToInt32(row[3])));
                }
            }
            return result;
        }

        public string LoadStateFromPatientFromClaim(int claimId, int patId, IConnection connection)
        {
            string result = string.Empty;
            // Filters on both patient ID and claim ID, so a claim that belongs to a different
            // patient returns an empty string.
            string query = "SELECT a.State from admin.Address a LEFT JOIN admin.Patient p on a.Addrid = p.addrid LEFT JOIN admin.Claim c on p.patId = c.patId WHERE c.patId = " + patId + " AND c.claimId = " + claimId + " ";

            var queryResult = connection.ExecuteSQLQuerySelect(query);

            if (queryResult.Count > 0)
            {
                result = Convert.ToString(queryResult[0]);
            }
            return result;
        }

        /// <summary>
        /// Keys are tooth numbers as strings, or letters for teeth 33 to 52. Values are "E" or "M"
        /// from GetMissingToothCode. Only teeth the current dentition counts as in use are kept.
        /// </summary>
        public Dictionary<string, string> LoadMissingTeeth(int patId, IConnection connection)
        {
            Dictionary<string, string> missingTeeth = new Dictionary<string, string>();
            byte[] dentition = GetLatestDentition(patId, connection);

            // Keeps only procedures whose code removes a tooth and whose paintflag is 0, and
            // leaves out rows with chart status 109 that have an invalidation date after 1900. The
            // rows are sorted oldest first.
            string query = "SELECT fullproclog.toothrangestart AS tooth, fullproclog.ChartStatus " +
                "FROM ADMIN.fullproclog " +
                "LEFT JOIN admin.proccode AS pcode on pcode.proccodeid = fullproclog.proccodeid" +
                " WHERE fullproclog.patid = " + patId + " AND" +
                " NOT(fullproclog.chartstatus = 109 AND fullproclog.invalidasofflagstpdate > '1/1/1900') " +
                " AND (pcode.removetooth = 1 AND fullproclog.paintflag = 0) " +
                "ORDER BY fullproclog.procdate ASC";
            
            var queryResult = connection.ExecuteSQLQuerySelect(query);

            foreach (List<object> teeth in queryResult)
            {
                int tooth = Convert.ToInt32(teeth[0]);
                string code = GetMissingToothCode((EChartStatus)(byte)Convert.ToInt32(teeth[1]));

                if (IsToothUsedAccordingToDentition(dentition, tooth))
                {
                    string key = GetToothNumberAsString(tooth);
                    
                    if (!missingTeeth.ContainsKey(key))
                    {
                        missingTeeth.Add(key, code);
                    }
                    else
                    {
                        // Rows come in ascending procedure date, so for a tooth recorded more than
                        // once the latest procedure's code wins.
                        missingTeeth[key] = code;
                    }
                }
            }

            return missingTeeth;
        }

        private static string GetMissingToothCode(EChartStatus chartStatus)
        {
            string result = "M";

            // Extracted, exfoliated and extracted-via-treatment statuses give "E". Every other
            // status gives "M".
            if (chartStatus == EChartStatus.Extracted || chartStatus == EChartStatus.Exfoliated || chartStatus == EChartStatus.ExtractedViaTreatment)
            {
                result = "E";
            }
            return result;
        }

        private static byte[] GetLatestDentition(int patId, IConnection connection)
        {
            // Defaults to 32 bytes all set to 1, so a patient with no dentition row treats teeth 1
            // to 32 as in use and 33 to 53 as not in use.
            byte[] dentition = new byte[32];

            for (int i = 0; i < 32; i++)
            {
                dentition[i] = 1;
            }

            string query = "SELECT TOP 1 toothstates FROM admin.dentition WHERE patid = "+ patId + " ORDER BY ChangeDate DESC";
            var queryResults = connection.ExecuteSQLQuerySelect(query);
            if (queryResults.Count > 0)
            {
                // Only the most recent row by ChangeDate is used, and its byte array replaces the
                // default entirely.
                dentition = (byte[])queryResults[0];
            }
            return dentition;
        }

        private bool IsToothUsedAccordingToDentition(byte[] dentition, int toothNum)
        {
            //Checks to see if the tooth is part of the current dentition
            bool result = false;
            // Tooth numbers outside 1 to 53 are never reported as in use.
            if(toothNum < 1 || toothNum > 53)
            {
                return false;
            }

            int index = toothNum;

            // Teeth 33 to 42 map to positions 4 to 13, for example 33 gives 4 and then index 3
            // after the decrement below.
            if(toothNum >= 33 && toothNum <= 42)
            {
                index = toothNum - 29;
            }

            // Teeth 43 to 53 map to positions 20 to 30, for example 43 gives 20 and then index 19.
            if(toothNum >= 43 && toothNum <= 53)
            {
                index = toothNum - 23;
            }

            // Turns the one-based position into a zero-based array index, so tooth 1 reads
            // dentition[0] and tooth 32 reads dentition[31].
            index--;

            // The check is reversed for teeth above 32. They count as in use when their byte is 0,
            // while teeth 1 to 32 need a byte of 1.
            if(toothNum > 32)
            {
                result = dentition[index] == 0;
            }
            else
            {
                result = dentition[index] == 1;
            }

            return result;
        }
        /// <summary>
        /// Teeth 33 to 52 become letters from 'A' upward, for example 33 gives "A", 34 gives "B"
        /// and 52 gives "T". Every other number, including 53, stays as its digits.
        /// </summary>
        private string GetToothNumberAsString(int toothNum)
        {
            string result = toothNum.ToString();
            if(toothNum >= 33 && toothNum <= 52)
            {
                int index = toothNum - 33;
                char character = 'A';
                character += ((char)index);
                result = character.ToString();
            }

            return result;
        }

        /// <summary>
        /// Chooses which procCode column to read from the insurance description preference. Any
        /// preference not listed below falls back to adacode.
        /// </summary>
        public string LoadAltProcCodeString(int procedureCodeId, short insuranceProcCodeDescriptionPreference, IConnection connection)
        {
            string result = string.Empty;
            string preferenceCode = "adacode";

            switch (insuranceProcCodeDescriptionPreference)
            {
                case InsuranceProcCodeDescriptionPreference.AbbreviatedDescription:
                    preferenceCode = "abbrevDescript";
                    break;
                case InsuranceProcCodeDescriptionPreference.Alt1:
                    preferenceCode = "alt1";
                    break;
                case InsuranceProcCodeDescriptionPreference.Alt2:
                    preferenceCode = "alt2";
                    break;
                case InsuranceProcCodeDescriptionPreference.Alt3:
                    preferenceCode = "alt3";
                    break;
                default:
                    break;
            }

            string query = "SELECT " + preferenceCode + " FROM ADMIN.procCode pcode" + 
                " WHERE (pcode.proccodeid = " + procedureCodeId + ")";

            var queryResult = connection.ExecuteSQLQuerySelect(query);

            if (queryResult.Count > 0)
            {
                result = (string)queryResult[0];
            }

            // Only the adacode column is cut to its first 5 characters. The alternate and
            // abbreviated columns come back in full.
            if (preferenceCode == "adacode" && result.Length > 5)
            {
                result = result.Substring(0, 5);
            }

            return result;
        }

        public int GetClaimId(string claimguid, IConnection connection)
        {
            int result = 0;
            SPParamTuple parms = new SPParamTuple("claimguid", claimguid);
            // Looks the claim up by its GUID with a bound parameter and returns 0 when no claim
            // has that GUID.
            var queryResult = connection.ExecuteSQLQuerySelect("SELECT claimid FROM admin.claim WHERE claimguid = ?", parms);
            if(queryResult.Count > 0)
            {
                result = (int)queryResult[0];
            }
            return result;
        }

        /// <summary>
        /// Reads the other subscriber's name, member ID, address, carrier details and birth date
        /// for one insured/plan pair. When nothing matches, it returns an empty DTO with no flags
        /// set.
        /// </summary>
        public OtherSubscribersItemDto LoadOtherInsuranceInfo(int insId, int subscriberId, IConnection connection)
        {
            SPParamTuple parms      = new SPParamTuple("patid", subscriberId)
                       , parms2     = new SPParamTuple("insid", insId);

            string selectClause = "SELECT  p.LastName, p.FirstName, p.mi, i.idnum, a.addrid, " +
                "a.street1, a.street2, a.city, a.state, a.zipcode, ic.insconame, " +
                "ic.GroupName, ic.GroupNum, ic.PayerId, ic.SourceOfPayment, p.birthdate, i.SigOnFile ";

            string sqlSelect    = selectClause + 
                @"From Admin.insured i " +
                @"Left Join Admin.inscarrier ic on i.insPlanId = ic.insid " +
                @"LEFT JOIN Admin.Patient p  ON i.inspartyId = p.patid LEFT JOIN Admin.Address a on p.AddrId = a.addrId " +
                @"WHERE p.patId = ? AND ic.insid = ?";

            var otherInsData    = new OtherSubscribersItemDto();
            var otherInsResults = connection.ExecuteSQLQuerySelect(sqlSelect, parms, parms2);

            if (otherInsResults.Count > 0)
            {
                var insResult    = (List<object>)otherInsResults[0];
                otherInsData.OtherSubscriberPayer.SubscriberEntityInfo = new EntityInfoDto()
                {
                    LastOrgName = Convert.ToString(insResult[0]).Trim(),
                    FirstName = Convert.ToString(insResult[1]).Trim(),
                    MiddleName = Convert.ToString(insResult[2]).Trim(),
                    IsPerson = true,
                    PatientId = subscriberId,
                    IdCodeQualifier = "MI",
                    IdCode = Convert.ToString(insResult[3]).Trim()
                };
                otherInsData.OtherSubscriberPayer.SubscriberAddress = new AddressDto()
                {
                    AddressId = Convert.ToInt32(insResult[4]),
                    Address1 = Convert.ToString(insResult[5]).Trim(),
                    Address2 = Convert.ToString(insResult[6]).Trim(),
                    CityName = Convert.ToString(insResult[7]).Trim(),
                    StateCd = Convert.ToString(insResult[8]).Trim(),
                    PostalCd = Convert.ToString(insResult[9]).Trim(),
                    CountryCd = null,
                    CountrySubCode = null
                };

                 otherInsData.OtherSubscriberPayer.PayerName = Convert.ToString(insResult[10]).Trim();
                otherInsData.OtherSubscriberPayer.GrpPlanName = Convert.ToString(insResult[11]).Trim();
                otherInsData.OtherSubscriberPayer.GrpNumber = Convert.ToString(insResult[12]).Trim();
                otherInsData.OtherSubscriberPayer.PayerId = Convert.ToString(insResult[13]).Trim();
                // Column 14 is ic.SourceOfPayment, and it is written to FilingIndCd as trimmed
                // text.
                otherInsData.OtherSubscriberPayer.FilingIndCd = Convert.ToString(insResult[14]).Trim();
                otherInsData.OtherSubscriberPayer.SubscriberEntityInfo.DateOfBirth = ConvertDateTime(insResult[15]);

                // The flag byte comes from column 16, i.SigOnFile, and is compared with the SOF
                // constants. For example, 0x01 gives "Y" for both flags, 0x02 gives "Y" and "I",
                // and 0x03 gives "N" and "Y".
                byte sop             = Convert.ToByte(insResult[16]);
                otherInsData.BenefitsAssignedCd =
                    sop == SOF_ASN_OF_BENEFITS || sop == SOF_BOTH ? "Y" : "N";
                otherInsData.InformationReleaseCd =
                    (sop == SOF_REL_OF_INFO) || (sop == SOF_BOTH)? "Y" : "I";
            }

            return otherInsData;
        }

        /// <summary>
        /// Formats as yyyyMMdd, for example a 1980-03-07 birth date gives "19800307". Any value
        /// that fails to convert gives an empty string.
        /// </summary>
        private static string ConvertDateTime(object o)
        {
            try
            {
                var dateTime = Convert.ToDateTime(o);
                return dateTime.ToString("yyyyMMdd");
            }
            catch
            {
                return String.Empty;
            }
        }

        public List<string> LoadRequiredAttachmentsListForProvider(string payerId, 
            List<string> listOfProcedureCodes, IConnection connection)
        {
            var list = new List<string>();
            foreach (var cdt in listOfProcedureCodes)
            {
                // Drops the first character of each code before the lookup, so every code must be
                // at least one character long. Codes with no required attachments are left out of
                // the list.
                var attList = LoadRequiredAttachmentListForProcCode(payerId, cdt.Substring(1), connection);
                if (attList.Length > 0)
                    list.Add(cdt + " - " + attList);
            }

            return list;
        }

        /// <summary>
        /// Joins every matching description, trimmed, with ", ". Returns an empty string when the
        /// payer has none for the code.
        /// </summary>
        public string LoadRequiredAttachmentListForProcCode(string payerId, 
            string procedureCode, IConnection connection)
        {
            SPParamTuple parms      = new SPParamTuple("payorid", payerId),
                         parms2     = new SPParamTuple("adaCode", procedureCode);
            string sqlSelect        = @"SELECT description FROM admin.reqclaimAttach WHERE payorid = ? AND adaCode = ?";
             
            string result           = string.Empty;
            var queryResult         = connection.ExecuteSQLQuerySelect(sqlSelect, parms, parms2);
            if (queryResult.Count > 0)
            {
                foreach (string crit in queryResult)
                {
                    if (result.Length > 0)
                        result += ", ";
                    result += Convert.ToString(crit).Trim();
                }
            }

            return result;
        }

        public string LoadUnusualServicesNote(int claimId, IConnection connection)
        {
            // The claim ID goes into noteId, and only the first matching note is returned,
            // trimmed.
            SPParamTuple parms      = new SPParamTuple("noteId", claimId),
                         parms2     = new SPParamTuple("noteType", NOTE_INSCLAIM);
            string sqlSelect        = @"SELECT noteText FROM admin.fullNotes WHERE noteId = ? AND noteType = ? ";

            string result           = string.Empty;
            var queryResult         = connection.ExecuteSQLQuerySelect(sqlSelect, parms, parms2);
            if (queryResult.Count > 0)
            {
                result              = Convert.ToString(queryResult[0]).Trim();
            }

            return result;
        }
    }
}

/*
 * Posts claims and attachment-only submissions as JSON to the eclaims host and turns the HTTP
 * result into a SubmitClaimsResponseDto; it also writes provider, patient and subscriber edits
 * back to the practice database. Both submit methods follow one path: serialize with nulls
 * omitted, post through the IHttpRequestDao, read the body synchronously, deserialize it, then map
 * the status code in FormatHttpResponse. For a 400 whose first error code is 4001,
 * Format4001Errors builds readable lines by pulling a claimList index from each error's source and
 * describing that claim. The Save methods load records through the given connection, overwrite
 * fields and return whether the Update calls succeeded.
 */
using ClaimsApi.Dto;
using ClaimsApi.Interfaces;
using Rallato.Common;
using Rallato.Persist.Common;
using Rallato.PORep.FamilyFile;
using Rallato.PORep.Claims;
using Rallato.PORep.Misc.Guestimate;
using Rallato.PORep.Practice;
using Brivino.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using ClaimsApi.Business;
using ClaimsApi.Dao;
using System.Globalization;
using ClaimsApi.Dao_Interfaces;
using ClaimsApi.Dto_Interfaces;
using Pelnero.Common.Services.Url;

namespace ClaimsApi
{
    public class ClaimsDataServicesDao : IClaimsDataServicesDao
    {
        /// <summary>
        /// Key passed to the URL service; the value it returns is the base that every command path
        /// is appended to.
        /// </summary>
        private const string eclaims_host = "eclaims_host";
        private static readonly ILog log = Logging.MakeLogger<ClaimsDataServicesDao>();

        private readonly IHttpRequestDao httpRequestDao;
        private readonly IUrlService urlService;

        /// <summary>
        /// The HTTP DAO is optional so a substitute can be injected; when it is omitted, a new
        /// HttpRequestDao is created.
        /// </summary>
        public ClaimsDataServicesDao(IUrlService _urlService, IHttpRequestDao _httpRequestDao = null)
        {
            urlService = _urlService;
            httpRequestDao = _httpRequestDao ?? new HttpRequestDao();
        }

        public SubmitClaimsResponseDto SubmitClaims(List<IPelneroClaimDto> claims)
        {
            // Null properties are left out of the payload instead of being sent as JSON null.
            var payload = JsonConvert.SerializeObject(claims, new JsonSerializerSettings() {NullValueHandling = NullValueHandling.Ignore});
            var commandUrl = BuildUrl("/v1/etransapi/claims");

            HttpResponseMessage response = null;
            try
            {
                response = httpRequestDao.PostClaim(HttpMethod.Post, payload, commandUrl);
                // The body is deserialized whatever the status code. Any failure from here on,
                // including a body that cannot be read or parsed, reaches the catch and is
                // reported as ServerError.
                var result = ReadHttpResponse<ClaimResponseDto>(response);
                // The submitted claims are passed along so that 4001 errors can be matched back to
                // them by index.
                return FormatHttpResponse(response.StatusCode, result.Errors, claims);
            }
            catch(Exception exception)
            {
                log.Error("Unable to send claims or parse the response", exception);
            }
            return new SubmitClaimsResponseDto() {Response = SubmitClaimsResponses.ServerError};
        }

        public SubmitClaimsResponseDto SubmitAttachmentOnly(IAttachmentOnlyDto attachmentOnly)
        {
            var commandUrl = BuildUrl("/v1/etransapi/attachments");

            HttpResponseMessage response = null;
            try
            {
                var payload = JsonConvert.SerializeObject(attachmentOnly, new JsonSerializerSettings() { NullValueHandling = NullValueHandling.Ignore });
                response = httpRequestDao.PostClaim(HttpMethod.Post, payload, commandUrl);

                var result = ReadHttpResponse<AttachmentResponseDto>(response);
                // There is no claim list for an attachment, so 4001 errors get description and
                // source lines but no claim info line.
                return FormatHttpResponse(response.StatusCode, result.Errors, null);
            }
            catch (Exception exception)
            {
                log.Error("Unable to send the claim or read the response", exception);
            }
            return new SubmitClaimsResponseDto() { Response = SubmitClaimsResponses.ServerError };
        }

        private T ReadHttpResponse<T>(HttpResponseMessage httpResponseMessage)
        {
            var responseContent = ReadResponse(httpResponseMessage);
            return JsonConvert.DeserializeObject<T>(responseContent);
        }

        private string BuildUrl(string command)
        {
            // No separator is added: the host value and the command path are joined exactly as
            // given.
            return urlService.Get(eclaims_host) + command;
        }

        private string ReadResponse(HttpResponseMessage response)
        {
            // Blocks on the asynchronous read; a failure comes out wrapped in an
            // AggregateException, which the callers' catch blocks handle.
            var task = response.Content.ReadAsStringAsync();
            task.Wait();
            return task.Result;
        }

        /// <summary>
        /// Maps 200 to Success and 400 to DataErrors when the first error code is 4001, otherwise
        /// MissingInformation. 401 gives SetupError when the first code is 4010, otherwise
        /// InvalidCredentials; 403 gives AccountError; 500 and every other code give ServerError.
        /// Only the first error's code decides these branches.
        /// </summary>
        private SubmitClaimsResponseDto FormatHttpResponse(HttpStatusCode statusCode, List<ClaimResponseErrorDto> errors, List<IPelneroClaimDto> claims)
        {
            switch (statusCode)
            {
                case HttpStatusCode.OK:
                    log.Info("Claim sent successfully");
                    return new SubmitClaimsResponseDto() { Response = SubmitClaimsResponses.Success };

                case HttpStatusCode.BadRequest:
                    log.Error($"Error sending claims or attachments. Status code {statusCode} {JsonConvert.SerializeObject(errors)}");

                    // Errors.Count is read here, so the list must be non-null; the response DTO
                    // constructors supply an empty list when the body has no errors property.
                    if (errors.Count > 0 && errors[0].Code == "4001")
                    {
                        return Format4001Errors(errors, claims);
                    }
                    return new SubmitClaimsResponseDto() { Response = SubmitClaimsResponses.MissingInformation };

                case HttpStatusCode.Unauthorized:
                    log.Error($"Error sending claims or attachments. Status code {statusCode} {JsonConvert.SerializeObject(errors)}");

                    if (errors.Count > 0 && errors[0].Code == "4010")
                    {
                        return new SubmitClaimsResponseDto() { Response = SubmitClaimsResponses.SetupError };
                    }
                    return new SubmitClaimsResponseDto() { Response = SubmitClaimsResponses.InvalidCredentials };

                case HttpStatusCode.Forbidden:
                    log.Error($"Error sending claims or attachments. Status code {statusCode}");
                    return new SubmitClaimsResponseDto() { Response = SubmitClaimsResponses.AccountError };

                case HttpStatusCode.InternalServerError:
                    log.Error($"Error sending claims or attachments. Status code {statusCode}");
                    return new SubmitClaimsResponseDto() { Response = SubmitClaimsResponses.ServerError };
                default:
                    log.Error($"Unknown error sending claims or attachments. Status code {statusCode}");
                    return new SubmitClaimsResponseDto() { Response = SubmitClaimsResponses.ServerError };
            }
        }

        /// <summary>
        /// Each error whose source yields a claim index adds a bullet line for that claim when the
        /// index is within the list, then the tab-indented description and source. Errors without a
        /// claimList index are dropped, so the result can be DataErrors with an empty Errors list.
        /// </summary>
        private static SubmitClaimsResponseDto Format4001Errors(List<ClaimResponseErrorDto> errors, List<IPelneroClaimDto> claims)
        {
            var result = new SubmitClaimsResponseDto() { Response = SubmitClaimsResponses.DataErrors };

            foreach (var error in errors)
            {
                var claimIndex = GetClaimIndex(error.Source);

                if (claimIndex > -1)
                {
                    // Covers the null claims passed by SubmitAttachmentOnly and an index past the
                    // end of the submitted list.
                    if (claims != null && claimIndex < claims.Count)
                    {
                        result.Errors.Add(FormatClaimInfoLine(claims[claimIndex]));
                    }

                    result.Errors.Add("\t" + GetErrorDescription(error.Description));
                    result.Errors.Add("\t" + GetSourceDescription(error.Source));
                }
            }
            return result;
        }

        /// <summary>
        /// Example: claimList[2].patient.firstName gives start 10 and end 11, so the parsed text is
        /// 2. A source without claimList returns -1, and a null source throws inside the try and
        /// also returns -1.
        /// </summary>
        private static int GetClaimIndex(string source)
        {
            try
            {
                int claimIndex = -1;
                if (source.Contains("claimList"))
                {
                    int start = source.IndexOf('[', source.IndexOf("claimList")) + 1;
                    int end = source.IndexOf(']', start);
                    // TryParse writes 0 when it fails, so non-numeric text between the brackets
                    // yields index 0, not -1.
                    int.TryParse(source.Substring(start, end - start), out claimIndex);
                }
                return claimIndex;
            }
            catch(Exception exception)
            {
                log.Error("Unable to parse the Claim Index in the given source string [" + source + "]", exception);
                return -1;
            }
        }

        private static string FormatClaimInfoLine(IPelneroClaimDto claim)
        {
            var patName = FormatPatientName(claim);
            var serviceDate = FormatServiceDate(claim.ServiceDate);
            // Joins a bullet, the patient name, the formatted service date and the total charges
            // behind a dollar sign, with two spaces between the parts.
            return $"\u2022 {patName}  {serviceDate}  ${claim.TotalCharges}";
        }

        /// <summary>
        /// The middle name is added only when it is non-empty, giving first, middle and last name,
        /// or just first and last.
        /// </summary>
        private static string FormatPatientName(IPelneroClaimDto claim)
        {
            var patName = new StringBuilder(claim.Patient.PatientInfo.FirstName);
            if (!string.IsNullOrEmpty(claim.Patient.PatientInfo.MiddleName))
            {
                patName.Append(" " + claim.Patient.PatientInfo.MiddleName);
            }

            patName.Append(" " + claim.Patient.PatientInfo.LastOrgName);
            return patName.ToString();
        }

        /// <summary>
        /// Keeps only the trimmed text between the first and second colons; for example, 'Invalid
        /// value: field is required' becomes 'field is required'. With no colon the result is
        /// empty, and a null description throws out to the submit method's catch, which reports
        /// ServerError.
        /// </summary>
        private static string GetErrorDescription(string description)
        {
            string result = string.Empty;
            var arr = description.Split(':');
            if (arr.Length > 1)
            {
                result = arr[1].Trim();
            }
            return result;
        }

        /// <summary>
        /// Returns the path after the first dot that follows claimList, so
        /// claimList[2].patient.firstName becomes patient.firstName. With no dot after it, IndexOf
        /// gives -1, start becomes 0 and the whole source comes back trimmed.
        /// </summary>
        private static string GetSourceDescription(string source)
        {
            try
            {
                var start = source.IndexOf('.', source.IndexOf("claimList")) + 1;
                return source.Substring(start).Trim();
            }
            catch (Exception exception)
            {
                log.Error("Unable to parse the given error description [" + source + "]", exception);
                return source;
            }
        }

        private static string FormatServiceDate(string date)
        {
            try
            {
                // The input must be exactly eight digits in year, month, day order. A new
                // DateTimeFormatInfo does not depend on the current culture, and the output uses
                // the region-specific short date format. On failure the raw string is returned
                // unchanged.
                var utcTime = DateTime.ParseExact(date, "yyyyMMdd", new DateTimeFormatInfo());
                return utcTime.ToString(RegionSpecificStringGetter.GetSmallDateFormat());
            }
            catch (Exception exception)
            {
                log.Error("Unable to parse the give date [" + date + "]", exception);
                return date;
            }
        }

        /// <summary>
        /// Loads the provider by id through the connection, overwrites the name, identifier and
        /// address fields and saves. The NPI is stored in NationalInsurancePlanId and the TIN in
        /// AdaId. Exceptions are logged, written to the console and reported as false.
        /// </summary>
        public bool SaveProvider(ProviderSaveData providerSaveData, IConnection con)
        {
            try
            {
                var provider = new ProviderRecord(providerSaveData.PelneroProvId, con);
                provider.First = providerSaveData.FirstName;
                provider.Last = providerSaveData.LastName;
                provider.NationalInsurancePlanId = providerSaveData.NPI;
                provider.AdaId = providerSaveData.TIN;
                provider.Street = providerSaveData.StreetAddress1;
                provider.Street2 = providerSaveData.StreetAddress2;
                provider.State = providerSaveData.State;
                provider.City = providerSaveData.City;
                provider.Zip = providerSaveData.ZipCode;

                var success = provider.Update(con);
                if (!success)
                {
                    log.Error("Unable to update provider record");
                }

                return success;
            }
            catch (Exception exception)
            {
                log.Error("Unable to update Provider record", exception);
                Console.WriteLine(exception.Message);
            }
            return false;
        }

        public bool SavePatient(PatientSaveData patientSaveData, IConnection con)
        {
            try
            {
                // The patient is loaded first because its AddressId locates the address record to
                // edit.
                var patient = new PatientRecord(patientSaveData.PatientId, con);

                var address = new AddressRecord();
                address.Load<AddressRecord>(patient.AddressId, con);
                address.Street = patientSaveData.StreetAddress1;
                address.Street2 = patientSaveData.StreetAddress2;
                address.State = patientSaveData.State;
                address.City = patientSaveData.City;
                address.Zip = patientSaveData.ZipCode;

                // DateTime.Parse uses the current culture; a birth date it cannot parse throws
                // here, before any Update, and the method returns false.
                patient.BirthDate = DateTime.Parse(patientSaveData.Birthdate);

                // The address is saved first, and the patient only when that succeeds; if the
                // patient update then fails, the address Update has already been issued.
                var success = address.Update(con);
                if (success)
                {
                    success = patient.Update(con);
                    if (!success)
                    {
                        log.Error("Unable to update Patient record");
                    }
                }
                else
                {
                    log.Error("Unable to update patient Address record");
                }
                return success;
            }
            catch (Exception exception)
            {
                log.Error("unable to Save Patient information", exception);
                Console.WriteLine(exception.Message);
            }
            return false;
        }

        /// <summary>
        /// Works like SavePatient, but also writes the subscriber id into the insured record and
        /// the claim when their IdNum is empty. Every record is loaded before any write, and each
        /// save step runs only if the previous one succeeded.
        /// </summary>
        public bool SaveSubscriber(SubscriberSaveData subscriberSaveData, bool useOtherSubscriber, IConnection con)
        {
            try
            {
                var pat = new PatientRecord(subscriberSaveData.PatientId, con);

                var address = new AddressRecord();
                address.Load<AddressRecord>(pat.AddressId, con);
                address.Street = subscriberSaveData.StreetAddress1;
                address.Street2 = subscriberSaveData.StreetAddress2;
                address.State = subscriberSaveData.State;
                address.City = subscriberSaveData.City;
                address.Zip = subscriberSaveData.ZipCode;

                pat.BirthDate = DateTime.Parse(subscriberSaveData.Birthdate);

                var claim = new FullClaimRecord(subscriberSaveData.ClaimId, con);
                int insuranceId = claim.InsuredId;
                // useOtherSubscriber switches the insured record from the claim's InsuredId to its
                // SecInsuredId.
                if (useOtherSubscriber)
                {
                    insuranceId = claim.SecInsuredId;
                }
                var insured = new InsuredRecord(insuranceId, con);

                var success = address.Update(con);
                if (success)
                {
                    success = pat.Update(con);
                }
                else
                {
                    log.Error("Unable to update subscriber Address record");
                }

                if (success)
                {
                    // An existing IdNum is kept and only logged; success stays true, so the claim
                    // step still runs and the method can return true without writing the insured
                    // record.
                    if (insured.IdNum == null || insured.IdNum.Length == 0)
                    {
                        insured.IdNum = subscriberSaveData.SubscriberId;
                        success = insured.Update(con);
                    }
                    else
                    {
                        log.Error("Unable to save subscriber Insured Record because the IdNum is invalid");
                    }
                }
                else
                {
                    log.Error("Unable toupdate subscriber Patient record");
                }

                if (success)
                {
                    // Same rule for the claim: an empty IdNum is filled in, while a non-empty one
                    // is left as is and logged without changing success.
                    if (claim.IdNum == null || claim.IdNum.Length == 0)
                    {
                        claim.IdNum = subscriberSaveData.SubscriberId;
                        success = claim.Update(con);
                    }
                    else
                    {
                        log.Error("Unable to update subscriber Claim Idnumber");
                    }
                }
                else
                {
                    log.Error("Unable to save subscriber Insured record");
                }

                if (!success)
                {
                    log.Error("Unable to save subscriber information");
                }
                return success;
            }
            catch (Exception exception)
            {
                log.Error("Unable to save subscriber", exception);
                Console.WriteLine(exception.Message);
            }
            return false;
        }
    }
}

/*
 * Pulls provider, recall, treatment, appointment and patient records from the practice database
 * over ODBC and uploads each set as a CSV file through presigned upload URLs that SydatraClient
 * supplies. Process is the only public entry point. It limits runs to one per two hours through an
 * INI value, asks the client for an upload trigger with a date range, and then calls the fetch
 * methods in a fixed order. Treatments and appointments are returned to Process so that their
 * patient ids can drive the final patient fetch. Every query goes through ExecuteReaderQueryAsync,
 * every result set is mapped to string-only row classes by ConvertDataTable, and ToMemoryStreamCSV
 * serializes each set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Automator.Pelnero;
using Automator.Utility;
using BitFactory.Logging;

namespace Automator.Sydatra
{
    /// <summary>
    /// Holds its three collaborators for the lifetime of the instance. The nested classes are row
    /// shapes, and GetItem fills a property only when its name matches a query column name,
    /// compared without regard to case.
    /// </summary>
    public class SydatraRead
    {
        /// <summary>
        /// Row shape for the patient query in FetchPatients. Joined columns with no property here,
        /// such as ins_id or primary_insured_id, are dropped, and properties with no matching
        /// column stay null and are written as empty CSV fields.
        /// </summary>
        public class Patient
        {

            public string modifiedtimestamp { get; set; }
            public string patient_id { get; set; }
            public string patient_guid { get; set; }
            public string last_name { get; set; }
            public string first_name { get; set; }
            public string mi { get; set; }
            public string preferred_name { get; set; }
            public string salutation { get; set; }
            public string title { get; set; }
            public string guar_id { get; set; }
            public string guar_guid { get; set; }
            public string address_line1 { get; set; }
            public string address_line2 { get; set; }
            public string city { get; set; }
            public string state { get; set; }
            public string zipcode { get; set; }
            public string home_phone { get; set; }
            public string work_phone { get; set; }
            public string work_ext { get; set; }
            public string other_phone { get; set; }
            public string mobile_phone { get; set; }
            public string chart_num { get; set; }
            public string pri_provider_id { get; set; }
            public string pri_provider_last_name { get; set; }
            public string pri_provider_first_name { get; set; }
            public string sec_provider_id { get; set; }
            public string sec_provider_last_name { get; set; }
            public string sec_provider_first_name { get; set; }
            public string gender { get; set; }
            public string status { get; set; }
            public string birth_date { get; set; }
            public string first_vist_date { get; set; }
            public string last_visit_date { get; set; }
            public string last_missed_appointment { get; set; }
            public string num_of_missed_appointments { get; set; }
            public string email { get; set; }
            public string fax { get; set; }
            public string privacy_flags { get; set; }
            public string employer_id { get; set; }
            public string primdentalinsuredid { get; set; }
            public string primmedicalinsuredid { get; set; }
            public string secdentalinsuredid { get; set; }
            public string secmedicalinsuredid { get; set; }
            public string primary_insured_last_name { get; set; }
            public string primary_insured_first_name { get; set; }
            public string secondary_insured_last_name { get; set; }
            public string secondary_insured_first_name { get; set; }
            public string primary_insurance_carrier_id { get; set; }
            public string primary_insurance_carrier_name { get; set; }
            public string secondary_insurance_carrier_id { get; set; }
            public string secondary_insurance_carrier_name { get; set; }
            public string ins_co_name { get; set; }
            public string group_name { get; set; }
            public string group_number { get; set; }
            public string union_number { get; set; }
            public string phone { get; set; }
            public string phone_ext { get; set; }
            public string contact { get; set; }
            public string renew_month { get; set; }
            public string last_update { get; set; }
            public string max_cov_person { get; set; }
            public string max_cov_fam { get; set; }
            public string time_limit { get; set; }
            public string source_of_payment { get; set; }
            public string ins_flag { get; set; }
            public string std_ded_perperson { get; set; }
            public string prv_ded_perperson { get; set; }
            public string other_ded_perperson { get; set; }
            public string std_ded_perperson_lt { get; set; }
            public string prv_ded_perperson_lt { get; set; }
            public string other_ded_perperson_lt { get; set; }
            public string std_ded_perfam { get; set; }
            public string prv_ded_perfam { get; set; }
            public string other_ded_perfam { get; set; }
            public string do_not_bill_ins_flag { get; set; }
            public string diag_print_flag { get; set; }
            public string do_not_include_group { get; set; }
            public string national_plan_id { get; set; }
            public string payor_id { get; set; }
            public string insurance_table_id { get; set; }
        }
        /// <summary>
        /// Filled from select * on the provider view, so each property is set only when the view
        /// has a column of the same name, ignoring case; otherwise it stays null and is written as
        /// an empty field.
        /// </summary>
        class Provider
        {

            public string provider_id { get; set; }
            public string last_name { get; set; }
            public string first_name { get; set; }
            public string mi { get; set; }
            public string suffix { get; set; }
            public string work_phone { get; set; }
            public string work_phone_ext { get; set; }
            public string tin { get; set; }
            public string npi { get; set; }
            public string address_line1 { get; set; }
            public string address_line2 { get; set; }
            public string city { get; set; }
            public string state { get; set; }
            public string zip_code { get; set; }
            public string state_id { get; set; }
            public string medicaid_id { get; set; }
            public string drug_id { get; set; }
            public string issecondaryprovider { get; set; }
            public string specialty_id { get; set; }
            public string bluecross_id { get; set; }
            public string isnonperson { get; set; }
            public string isblueshield { get; set; }
            public string inactive { get; set; }
            public string prov_num { get; set; }
            public string other_id { get; set; }
        }
        /// <summary>
        /// Row shape for the recall view; the rows are uploaded as fetched and no later step uses
        /// them.
        /// </summary>
        class PatientRecallInfo
        {
            public string patient_id { get; set; }
            public string last_name { get; set; }
            public string first_name { get; set; }
            public string recall_type { get; set; }
            public string recall_description { get; set; }
            public string due_date { get; set; }
            public string prov_id { get; set; }
            public string provider_last_name { get; set; }
            public string provider_first_name { get; set; }
        }
        /// <summary>
        /// Receives only the procid column of the first treatment query; the name procId matches it
        /// because GetItem ignores case.
        /// </summary>
        class ProcedureId
        {
            public string procId { get; set; }
        }
        /// <summary>
        /// Properties match the AS aliases of the treatment detail query plus the raw surface
        /// columns. AppointmentId has no column in that query and is set only by
        /// MergeProcedureWithAppointments.
        /// </summary>
        class Treatment
        {
            public string PatientFirstName { get; set; }
            public string PatientLastName { get; set; }
            public string PatientId { get; set; }
            public string PelneroPatientGuid { get; set; }
            public string AdaProcedureCode { get; set; }
            public string TreatmentCategory { get; set; }
            public string DiagnoseCode { get; set; }
            public string TreatmentCategoryDescription { get; set; }
            public string ProcedureId { get; set; }
            public string ProcedureCodeId { get; set; }
            public string Amount { get; set; }
            public string Status { get; set; }
            public string StartDate { get; set; }
            public string EntryDate { get; set; }
            public string CompletionDate { get; set; }
            public string ProviderId { get; set; }
            public string ProviderFirstName { get; set; }
            public string ProviderLasttName { get; set; }
            public string LastModifiedTimeStamp { get; set; }
            public string ProcedureDate { get; set; }
            public string ToothRangeStart { get; set; }
            public string ToothRangeEnd { get; set; }
            public string AppointmentId { get; set; }
            public string surfacestring { get; set; }
            public string surfm { get; set; }
            public string surfo { get; set; }
            public string surfd { get; set; }
            public string surff { get; set; }
            public string surfl { get; set; }
            public string surf5 { get; set; }
        }
        /// <summary>
        /// Slim appointment row used only to link procedures to appointments. The query's
        /// lower-case codeid1..codeid10 and its ModifiedTimestamp alias land in these properties
        /// because matching ignores case.
        /// </summary>
        class AppointmentSummary
        {
            public string AppointmentId { get; set; }
            public string AppointmentDate { get; set; }
            public string ModifiedTimeStamp { get; set; }
            public string CreateDate { get; set; }
            public string PatientId { get; set; }
            public string CodeId1 { get; set; }
            public string CodeId2 { get; set; }
            public string CodeId3 { get; set; }
            public string CodeId4 { get; set; }
            public string CodeId5 { get; set; }
            public string CodeId6 { get; set; }
            public string CodeId7 { get; set; }
            public string CodeId8 { get; set; }
            public string CodeId9 { get; set; }
            public string CodeId10 { get; set; }
        }
        /// <summary>
        /// Filled from A.* of the appointment view plus op_title from the operatory join. The CSV
        /// columns follow the property names sorted by name, not this declaration order.
        /// </summary>
        class Appointment
        {
            public string modified_time_stamp { get; set; }
            public string appointment_id { get; set; }
            public string appointment_date { get; set; }
            public string operatory_id { get; set; }
            public string provider_id { get; set; }
            public string broken { get; set; }
            public string patient_name { get; set; }
            public string patient_id { get; set; }
            public string patient_guid { get; set; }
            public string length { get; set; }
            public string amount { get; set; }
            public string broken_date { get; set; }
            public string appt_flag { get; set; }
            public string patient_phone { get; set; }
            public string reason { get; set; }
            public string start_hour { get; set; }
            public string status_id { get; set; }
            public string production_type { get; set; }
            public string newpatient_addressid { get; set; }
            public string auto_update_cc { get; set; }
            public string amountset { get; set; }
            public string ref_by_type { get; set; }
            public string lab_case_appt { get; set; }
            public string addtnl_provider_id { get; set; }
            public string ref_id { get; set; }
            public string followup { get; set; }
            public string codeid1 { get; set; }
            public string codeid2 { get; set; }
            public string codeid3 { get; set; }
            public string codeid4 { get; set; }
            public string codeid5 { get; set; }
            public string codeid6 { get; set; }
            public string codeid7 { get; set; }
            public string codeid8 { get; set; }
            public string codeid9 { get; set; }
            public string codeid10 { get; set; }
            public string staff_id { get; set; }
            public string codetype1 { get; set; }
            public string codetype2 { get; set; }
            public string codetype3 { get; set; }
            public string codetype4 { get; set; }
            public string codetype5 { get; set; }
            public string codetype6 { get; set; }
            public string codetype7 { get; set; }
            public string codetype8 { get; set; }
            public string codetype9 { get; set; }
            public string codetype10 { get; set; }
            public string create_date { get; set; }
            public string created_by_user { get; set; }
            public string onpindboard { get; set; }
            public string origin_date { get; set; }
            public string origin_start_hour { get; set; }
            public string origin_start_minute { get; set; }
            public string time_pattern { get; set; }
            public string op_title { get; set; }

        }
        /// <summary>
        /// Receives exceptions; progress messages go through SydatraClient.LogInfo instead.
        /// </summary>
        private CompositeLogger Logger { get; }
        /// <summary>
        /// Used only to get the ODBC connection string, once per query.
        /// </summary>
        private PelneroHelper PelneroHelper { get; }
        /// <summary>
        /// Supplies the upload trigger, the presigned upload URLs, the upload itself and info
        /// logging.
        /// </summary>
        private SydatraClient SydatraClient { get; }

        /// <summary>
        /// Stores the collaborators without checks, so a null one fails only when it is first used.
        /// </summary>
        public SydatraRead(CompositeLogger logger, PelneroHelper pelneroHelper, SydatraClient sydatraClient)
        {
            Logger = logger;
            PelneroHelper = pelneroHelper;
            SydatraClient = sydatraClient;
        }

        /// <summary>
        /// Runs the whole read-and-upload cycle at most once per two hours and does not rethrow.
        /// Any exception that escapes the fetch methods, such as a failed trigger request or an
        /// unparsable trigger date, is logged and swallowed here.
        /// </summary>
        public async Task Process()
        {
            try
            {
                SydatraClient.LogInfo("Starting Sydatra Read process operation.");

                // The INI value is read into a 256-character buffer. A missing key yields the
                // empty default, which fails to parse and forces a run.
                var sbLastProcessDate = new StringBuilder(256);
                var confPath = Path.Combine(AutomatorSettings.AutomatorPath, AutomatorSettings.IniFilename);
                Kernel32.GetPrivateProfileString("Sydatra", "LastProcess", String.Empty, sbLastProcessDate, (uint) sbLastProcessDate.Capacity, confPath);

                // The stored value is a round-trip UTC string. TryParse returns it as local time,
                // and ToUniversalTime below converts it back for the comparison.
                var lastProcessDateParsed = DateTime.TryParse(sbLastProcessDate.ToString(), out DateTime lastProcessDate);

                SydatraClient.LogInfo(lastProcessDateParsed ? $"Sydatra Read last process date retrieved: {lastProcessDate}" : "Unable to retrieve the Sydatra Read last process date.");
                
                // Runs when no date is stored or when at least two hours have passed. Example:
                // stored 09:00 UTC and now 10:30 UTC gives 1.5 hours, so the run is skipped; at
                // 11:00 UTC the difference is 2 hours and it proceeds.
                if (!lastProcessDateParsed || DateTime.UtcNow - lastProcessDate.ToUniversalTime() >= TimeSpan.FromHours(2))
                {
                    SydatraClient.LogInfo("Setting new last process date and retrieving upload trigger.");
                    // The new timestamp is written before the trigger is requested, so a run that
                    // fails afterwards still starts a new two-hour wait.
                    Kernel32.WritePrivateProfileString("Sydatra", "LastProcess", DateTime.UtcNow.ToString("o", System.Globalization.CultureInfo.InvariantCulture), confPath);

                    var response = await SydatraClient.GetUploadTrigger(CancellationToken.None);

                    // When uploadRequired is false nothing is fetched, even though the timestamp
                    // has already been updated.
                    if (response.uploadRequired)
                    {
                        // The trigger dates are parsed with the current culture. A string that
                        // cannot be parsed throws and lands in the outer catch.
                        var startDate = DateTime.Parse(response.startDate);
                        var endDate = DateTime.Parse(response.endDate);

                        SydatraClient.LogInfo($"Upload trigger indicates that processing is required with start date: {startDate} and end date: {endDate}");

                        // Providers and recall info do not use the date range and are uploaded in
                        // full on each run. Each fetch catches its own errors, so a failure in one
                        // does not stop the next.
                        await FetchProviders();
                        await FetchPatientRecallInfo();
                        var treatments = await FetchTreatments(startDate, endDate);
                        var appointments = await FetchAppointments(startDate, endDate);
                        // Patient ids come from both treatments and appointments. Empty ids are
                        // dropped, and Distinct below removes repeats, so a patient with both a
                        // treatment and an appointment is fetched once.
                        var treatmentIds = from c in treatments
                            where (!string.IsNullOrEmpty(c.PatientId))
                            select c.PatientId;
                        var appointmentIds = from c in appointments
                            where !String.IsNullOrEmpty(c.patient_id)
                            select Convert.ToString(c.patient_id);
                        var allIds = treatmentIds.Concat(appointmentIds);
                        // Patients come last because their ids depend on the two lists above. If
                        // both lists are empty, the id list is empty and FetchPatients runs no
                        // query.
                        await FetchPatients(allIds.Distinct().ToList());
                        SydatraClient.LogInfo("Sydatra Read processed successfully at " + DateTime.Now);
                    }
                    else
                    {
                        SydatraClient.LogInfo("Upload trigger indicates that processing is not required.");
                    }
                }
                else
                {
                    SydatraClient.LogInfo("Sydatra Read last process was within timeout.");
                }
            }
            catch(Exception e)
            {
                Logger.LogError("Error during Sydatra Read process operation: " + e.Message);
                Logger.LogError(e);
            }
        }

        /// <summary>
        /// Reads the whole provider view in pages of 500 and uploads it as one CSV. Paging stops
        /// only after a page comes back empty, so 1,200 providers take four queries: skips 0, 500
        /// and 1000 return 500, 500 and 200 rows, and skip 1500 returns none.
        /// </summary>
        private async Task FetchProviders()
        {
            List<Provider> providers = new List<Provider>();

            var totalStopWatch = new Stopwatch();

            SydatraClient.LogInfo("Fetching providers.");

            totalStopWatch.Start();
            try
            {
                var skip = 0;
                List<Provider> providerIdsResponse;

                do
                {
                    var iterationStopwatch = new Stopwatch();
                    iterationStopwatch.Start();

                    providerIdsResponse = ConvertDataTable<Provider>(await ExecuteReaderQueryAsync($"select TOP {500} SKIP {skip} * from admin.v_provider"));

                    iterationStopwatch.Stop();
                    // The iteration number in this log line is the skip offset, not a page count.
                    SydatraClient.LogInfo($"Providers selection iteration {skip} runtime {iterationStopwatch.Elapsed.TotalSeconds} seconds - {providerIdsResponse.Count} results.");

                    providers.AddRange(providerIdsResponse);
                    skip += 500;
                }
                while (providerIdsResponse.Count != 0);
                
                totalStopWatch.Stop();
                SydatraClient.LogInfo($"Fetching providers runtime {totalStopWatch.Elapsed.TotalSeconds} seconds - {providers.Count} results.");

                if (providers.Count > 0)
                {
                    // Task.Run is awaited at once, so the upload still finishes before this method
                    // returns. An empty result uploads nothing.
                    await Task.Run(async () =>
                    {
                        var s3ObjectName = await UploadDataToS3(providers, "Providers");

                        SydatraClient.LogInfo($"Providers data {s3ObjectName} uploaded successfully.");
                    });
                }
            }
            catch(Exception e)
            {
                // Errors are logged and swallowed. If the failure happens while paging, the pages
                // gathered so far are not uploaded.
                Logger.LogError(e, e.Message);
            }
        }

        /// <summary>
        /// Reads the whole recall view in a single query, without paging, and uploads the rows when
        /// there are any.
        /// </summary>
        private async Task FetchPatientRecallInfo()
        {
            List<PatientRecallInfo> patientsRecallInfo;

            var totalStopWatch = new Stopwatch();

            SydatraClient.LogInfo("Fetching patient recall info.");

            totalStopWatch.Start();
            try
            {
                var recallInfoResponse = await ExecuteReaderQueryAsync($"select * from admin.v_patient_recall");
                patientsRecallInfo = ConvertDataTable<PatientRecallInfo>(recallInfoResponse);

                totalStopWatch.Stop();
                SydatraClient.LogInfo($"Fetching patient recall info runtime {totalStopWatch.Elapsed.TotalSeconds} seconds - {patientsRecallInfo.Count} results.");

                if (patientsRecallInfo.Count > 0)
                {
                    await Task.Run(async () =>
                    {
                        var s3ObjectName = await UploadDataToS3(patientsRecallInfo, "PatientRecall");

                        SydatraClient.LogInfo($"Patient recall info data {s3ObjectName} uploaded successfully.");
                    });
                }
            }
            catch (Exception e)
            {
                Logger.LogError(e, e.Message);
            }
        }

        /// <summary>
        /// Finds procedures modified within the trigger range in two steps per page: first up to
        /// 1000 procids, then the joined detail rows for exactly those ids. Matching appointments
        /// are loaded once before the loop and attached after it. Process uses the returned list
        /// for patient ids. On an exception, the list holds whatever pages were added before the
        /// failure and may not be merged.
        /// </summary>
        private async Task<List<Treatment>> FetchTreatments(DateTime startDate, DateTime endDate)
        {
            var treatments = new List<Treatment>();

            var totalStopWatch = new Stopwatch();

            SydatraClient.LogInfo("Fetching treatments.");

            totalStopWatch.Start();
            try
            {
                // The appointment window runs from one day before the start to one year after the
                // end, so appointments booked well after a procedure was modified can still be
                // linked to it. A failure here propagates to the catch below, and then no
                // treatments are fetched.
                var patientAppointments = await FetchAppointmentSummaryDictionary(startDate.AddDays(-1), endDate.AddYears(1));

                var skip = 0;
                var totalProcedures = 0;
                List<Treatment> treatmentsResponse;

                do
                {
                    var iterationStopwatch = new Stopwatch();
                    iterationStopwatch.Start();

                    // Dates are inserted with DateTime.ToString(), so their text follows the
                    // current culture of the machine.
                    var treatmentIdsQuery = $"SELECT TOP {1000} SKIP {skip} PROC.procid " +
                                            "FROM admin.v_proclog PROC WHERE PROC.automodifiedtimestamp BETWEEN '" + startDate.ToString() + "' AND '" + endDate.ToString() + "'";
                    var treatmentIdsResponse = await ExecuteReaderQueryAsync(treatmentIdsQuery);
                    
                    var procedureIds = ConvertDataTable<ProcedureId>(treatmentIdsResponse);

                    iterationStopwatch.Stop();
                    SydatraClient.LogInfo($"Procedure selection iteration {skip} runtime {iterationStopwatch.Elapsed.TotalSeconds} seconds - {procedureIds.Count} results.");

                    var procedures = procedureIds.Select(procId => procId.procId).ToArray();
                    // An empty id page ends paging without running the detail query. This is the
                    // usual exit, and it comes before treatmentsResponse is assigned.
                    if (!procedures.Any())
                    {
                        // No results returned, break out of the do/while loop
                        break;
                    }

                    iterationStopwatch.Reset();
                    iterationStopwatch.Start();
                    var treatmentQuery = "SELECT P.first_name as PatientFirstName, P.last_name as PatientLastName, PROC.patid AS PatientId, P.patient_guid as PelneroPatientGuid, code.adacode AS AdaProcedureCode, " +
                                         "code.category AS TreatmentCategory, code.diagcode as DiagnoseCode, PCC.descript AS TreatmentCategoryDescription, PROC.procid AS ProcedureId, PROC.proccodeid AS ProcedureCodeId, " +
                                         "PROC.amt AS Amount, PROC.chartstatus AS Status, PROC.startdate as StartDate, PROC.completiondate as CompletionDate, PROC.entrydate as EntryDate, PV.PROVIDER_ID as ProviderId, PV.FIRST_NAME AS ProviderFirstName, PV.LAST_NAME AS ProviderLasttName, " +
                                         "PROC.automodifiedtimestamp as LastModifiedTimeStamp, PROC.procdate as ProcedureDate, PROC.toothrangestart as ToothRangeStart, PROC.toothrangeend as ToothRangeEnd, PROC.surfacestring, PROC.surfm,PROC.surfo, PROC.surfd, PROC.surff, PROC.surfl, PROC.surf5 " +
                                         "FROM admin.v_proclog PROC " +
                                         "LEFT JOIN admin.v_proccodes code " +
                                         "ON PROC.proccodeid = code.proccodeid " +
                                         "LEFT JOIN admin.v_patients p " +
                                         "ON P.patient_id = PROC.patid " +
                                         "LEFT JOIN admin.v_proccodecategories PCC " +
                                         "ON code.category = PCC.defid " +
                                         "LEFT JOIN admin.v_provider PV " +
                                         "ON PROC.provid = PV.provider_id " +
                                         "WHERE PROC.procid IN (" + String.Join(",", procedures) + ")";
                    var treatmentsResponseDataTable = await ExecuteReaderQueryAsync(treatmentQuery);
                    // If the detail query returns no rows for a non-empty id page, the while check
                    // also ends paging.
                    treatmentsResponse = ConvertDataTable<Treatment>(treatmentsResponseDataTable);

                    iterationStopwatch.Stop();
                    SydatraClient.LogInfo($"Treatment selection iteration {skip} runtime {iterationStopwatch.Elapsed.TotalSeconds} seconds - {treatmentsResponse.Count} treatments.");

                    // totalProcedures ends equal to treatments.Count, because it counts detail
                    // rows rather than procids.
                    totalProcedures += treatmentsResponse.Count;
                    treatments.AddRange(treatmentsResponse);
                    skip += 1000;
                }
                while (treatmentsResponse.Count > 0);

                // Merging runs once over all pages after paging, so AppointmentId is set before
                // the upload below.
                treatments = MergeProcedureWithAppointments(treatments, patientAppointments);

                totalStopWatch.Stop();
                SydatraClient.LogInfo($"Fetching treatments runtime {totalStopWatch.Elapsed.TotalSeconds} seconds - {totalProcedures} results.");

                SydatraClient.LogInfo($"Records fetched from PMS between {startDate} and {endDate}: {treatments.Count}");

                if (treatments.Count > 0)
                {
                    await Task.Run(async () =>
                    {
                        var s3ObjectName = await UploadDataToS3(treatments, "Treatments");

                        SydatraClient.LogInfo($"Treatments data {s3ObjectName} uploaded successfully.");
                    });
                }
            }
            catch (Exception e)
            {
                Logger.LogError(e, e.Message);
            }

            return treatments;
        }

        /// <summary>
        /// Groups the appointment summaries in the window by PatientId so the merge can look up one
        /// patient's appointments directly. Example: rows for patients 7, 7 and 9 give two keys, 7
        /// with two summaries and 9 with one. This method has no try/catch, so a query failure
        /// propagates to the caller.
        /// </summary>
        private async Task<Dictionary<string, List<AppointmentSummary>>> FetchAppointmentSummaryDictionary(DateTime startDate, DateTime endDate)
        {
            var patientAppointments = new Dictionary<string, List<AppointmentSummary>>();

            var totalStopWatch = new Stopwatch();

            SydatraClient.LogInfo("Fetching appointment summary dictionary.");

            totalStopWatch.Start();

            // Unlike the paged queries, this one reads the whole window at once, and the dates are
            // interpolated as current-culture text.
            var query = $"SELECT a.appointment_id as AppointmentId, a.appointment_date as AppointmentDate, a.modified_time_stamp as ModifiedTimestamp, create_date as CreateDate, a.patient_id as PatientId, a.codeid1, a.codeid2, a.codeid3, a.codeid4, a.codeid5, a.codeid6, a.codeid7, a.codeid8, a.codeid9, a.codeid10 FROM admin.v_appt a " +
                        $"where a.appointment_date BETWEEN '{startDate}' AND '{endDate}'";

            var response = await ExecuteReaderQueryAsync(query);
            var appointmentSummaries = ConvertDataTable<AppointmentSummary>(response);
            
            foreach(var item in appointmentSummaries)
            {
                // A missing patient id becomes an empty-string key, because GetItem turns database
                // nulls into empty strings.
                if(patientAppointments.ContainsKey(item.PatientId))
                {
                    if(patientAppointments.TryGetValue(item.PatientId, out List<AppointmentSummary> existingItem))
                    {
                        existingItem.Add(item);
                        patientAppointments[item.PatientId] = existingItem;
                    }
                    
                }
                else
                {
                    patientAppointments[item.PatientId] = new List<AppointmentSummary> { item };
                }    
            }

            totalStopWatch.Stop();
            SydatraClient.LogInfo($"Fetching appointment summary dictionary runtime {totalStopWatch.Elapsed.TotalSeconds} seconds - {appointmentSummaries.Count} results.");

            return patientAppointments;
        }

        /// <summary>
        /// Sets AppointmentId on each procedure whose id appears in one of its patient's
        /// appointment code slots. The procedures are changed in place, and the same list is
        /// returned. When several appointments match, the one listed last wins, but every match
        /// adds to the logged count. Example: procedure 55 of patient 7, with appointments 100
        /// (codeid2 = 55) and 101 (codeid5 = 55), ends with AppointmentId 101 and a count of 2.
        /// </summary>
        private List<Treatment> MergeProcedureWithAppointments(List<Treatment> procedures, Dictionary<string, List<AppointmentSummary>> patientAppointments)
        {
            var totalStopWatch = new Stopwatch();

            SydatraClient.LogInfo("Merging procedures with appointments.");

            totalStopWatch.Start();

            int appointmentMatchCount = 0;

            // The count check only skips the loop; an empty list is returned unchanged.
            if (procedures.Count > 0)
            {
                foreach(var procedure in procedures)
                {
                    if(patientAppointments.ContainsKey(procedure.PatientId))
                    {
                        foreach(var patientAppointment in patientAppointments[procedure.PatientId])
                        {
                            if(IsAppointmentForProcedure(patientAppointment, procedure))
                            {
                                appointmentMatchCount++;
                                procedure.AppointmentId = patientAppointment.AppointmentId;
                            }
                        }
                    }
                }
            }

            totalStopWatch.Stop();
            SydatraClient.LogInfo($"Procedure/AppointmentSummary merge runtime {totalStopWatch.Elapsed.TotalSeconds} s - Matched {appointmentMatchCount} appts to procedures.");

            return procedures;
        }

        /// <summary>
        /// Compares the procedure id, not the procedure code id, with all ten code slots as exact
        /// strings after GetItem's trimming. An id in any one slot is enough for a match.
        /// </summary>
        private static bool IsAppointmentForProcedure(AppointmentSummary appointmentSummary, Treatment procedure)
        {
            return  appointmentSummary.CodeId1 == procedure.ProcedureId ||
                    appointmentSummary.CodeId2 == procedure.ProcedureId ||
                    appointmentSummary.CodeId3 == procedure.ProcedureId ||
                    appointmentSummary.CodeId4 == procedure.ProcedureId ||
                    appointmentSummary.CodeId5 == procedure.ProcedureId ||
                    appointmentSummary.CodeId6 == procedure.ProcedureId ||
                    appointmentSummary.CodeId7 == procedure.ProcedureId ||
                    appointmentSummary.CodeId8 == procedure.ProcedureId ||
                    appointmentSummary.CodeId9 == procedure.ProcedureId ||
                    appointmentSummary.CodeId10 == procedure.ProcedureId;
        }

        /// <summary>
        /// Pages through appointments 500 at a time in a window widened by seven days on each side.
        /// The join to the operatory view supplies op_title, and because it is an inner join,
        /// appointments whose operatory_id has no operatory row are left out. Like the provider
        /// fetch, paging stops after the first empty page, and then the full set is uploaded. The
        /// returned list feeds the patient ids in Process even if the upload failed.
        /// </summary>
        private async Task<List<Appointment>> FetchAppointments(DateTime startDate, DateTime endDate)
        {
            List<Appointment> appointments = new List<Appointment>();

            var totalStopWatch = new Stopwatch();

            SydatraClient.LogInfo("Fetching appointments.");

            totalStopWatch.Start();
            try
            {
                var skip = 0;
                List<Appointment> appointmentsResponse;

                do
                {
                    var iterationStopwatch = new Stopwatch();
                    iterationStopwatch.Start();

                    // Example: a trigger range from the 10th to the 12th queries the 3rd through
                    // the 19th, with both dates written as yyyy-MM-dd.
                    var appointmentQuery = $"SELECT TOP {500} SKIP {skip} A.*, O.op_title FROM admin.v_appt A JOIN admin.v_operatory O ON O.op_id = A.operatory_id " +
                                            "WHERE A.appointment_date BETWEEN '" + startDate.AddDays(-7).ToString("yyyy-MM-dd") + "' AND '" + endDate.AddDays(7).ToString("yyyy-MM-dd") + "'";

                    var appointmentsResponseDataTable = await ExecuteReaderQueryAsync(appointmentQuery);
                    appointmentsResponse = ConvertDataTable<Appointment>(appointmentsResponseDataTable);

                    iterationStopwatch.Stop();
                    SydatraClient.LogInfo($"Appointments selection iteration {skip} runtime {iterationStopwatch.Elapsed.TotalSeconds} seconds - {appointmentsResponse.Count} results.");

                    appointments.AddRange(appointmentsResponse);
                    // The offset advances by the page size even when the last page was short, so
                    // the next query returns nothing and ends the loop.
                    skip += 500;
                }
                while (appointmentsResponse.Count != 0);
                
                totalStopWatch.Stop();
                SydatraClient.LogInfo($"Fetching appointments runtime {totalStopWatch.Elapsed.TotalSeconds} seconds - {appointments.Count} results.");

                if (appointments.Count > 0)
                {
                    await Task.Run(async () =>
                    {
                        var s3ObjectName = await UploadDataToS3(appointments, "Appointments");
                        SydatraClient.LogInfo($"Appointments Data {s3ObjectName} uploaded successfully.");
                    });
                }
            }
            catch(Exception e)
            {
                Logger.LogError(e, e.Message);
            }

            return appointments;
        }

        /// <summary>
        /// Fetches the given patients with their insurance columns in pages of 500 ids, paging over
        /// the id list itself instead of with SKIP, and uploads the combined rows.
        /// </summary>
        private async Task FetchPatients(List<string> patientIds)
        {
            List<Patient> patients = new List<Patient>();

            var totalStopWatch = new Stopwatch();

            SydatraClient.LogInfo($"Fetching {patientIds.Count} patients.");

            totalStopWatch.Start();
            try
            {
                var skip = 0;                
                
                do
                {
                    var iterationStopwatch = new Stopwatch();
                    iterationStopwatch.Start();

                    // take is the size of the next slice. Example: 1,203 ids give slices of 500,
                    // 500 and 203, after which skip reaches 1,500 and the loop ends. With no ids,
                    // take is 0, the slice is empty and the loop breaks before any query.
                    var take = Math.Min(patientIds.Count - skip, 500);
                    List<string> patientIdsPage = patientIds.GetRange(skip, take);
                    if (!patientIdsPage.Any())
                    {
                        break;
                    }

                    // Get patients with their insurance plans
                    var patientsQuery = "SELECT Pat.*, plans.ins_id, plans.ins_co_name, plans.group_name, plans.group_number, plans.union_number, plans.contact, plans.renew_month, plans.last_update, plans.max_cov_person, plans.max_cov_fam, plans.time_limit, plans.source_of_payment, plans.ins_flag, plans.std_ded_perperson, plans.prv_ded_perperson, plans.other_ded_perperson, plans.std_ded_perperson_lt, plans.prv_ded_perperson_lt, plans.other_ded_perperson_lt, plans.std_ded_perfam, plans.prv_ded_perfam, plans.other_ded_perfam, plans.do_not_bill_ins_flag, plans.diag_print_flag, plans.do_not_include_group, plans.national_plan_id, plans.insurance_table_id, plans.payor_id, PI.primary_insured_id, PI.primary_insured_last_name, PI.primary_insured_first_name, PI.secondary_insured_id, PI.secondary_insured_last_name, PI.secondary_insured_first_name, PI.primary_insurance_carrier_id, PI.primary_insurance_carrier_name, PI.secondary_insurance_carrier_id, PI.secondary_insurance_carrier_name " +
                                        " from admin.v_patients Pat " +
                                        "LEFT JOIN admin.v_patient_insurance PI ON Pat.patient_id = PI.patient_id " +
                                        "LEFT JOIN admin.v_insurance_plans plans ON PI.primary_insured_id = plans.ins_id " +
                                        "where pat.patient_id in (" + String.Join(",", patientIdsPage.Select(i => "\'" + i.Replace("'", "''") + "\'")) + ")";
                    // Ids are sent as quoted string literals with any single quote doubled, so
                    // each id stays one literal in the IN list.
                    var patientsResponseDataTable = await ExecuteReaderQueryAsync(patientsQuery);
                    // Columns from the joined insured and plan rows map to Patient only where a
                    // property of the same name exists; the rest are dropped.
                    var patientsResponse = ConvertDataTable<Patient>(patientsResponseDataTable);

                    iterationStopwatch.Stop();
                    SydatraClient.LogInfo($"Patients selection iteration {skip} runtime {iterationStopwatch.Elapsed.TotalSeconds} seconds - {patientsResponse.Count} results.");

                    patients.AddRange(patientsResponse);
                    skip += 500;
                } while (skip < patientIds.Count);
                
                totalStopWatch.Stop();
                SydatraClient.LogInfo($"Fetching patients runtime {totalStopWatch.Elapsed.TotalSeconds} seconds - {patients.Count} results.");

                if (patients.Count > 0)
                {
                    await Task.Run(async () =>
                    {
                        var s3ObjectName = await UploadDataToS3(patients, "Patients");
                        SydatraClient.LogInfo($"Patient data {s3ObjectName} uploaded successfully.");
                    });
                }
            }
            catch (Exception e)
            {
                Logger.LogError(e, e.Message);
            }
        }

        // Runs a query against the practice database over ODBC and returns the rows as a data table
        private async Task<DataTable> ExecuteReaderQueryAsync(string cmdText)
        {
            // A new connection is opened and disposed for every query, and the connection string
            // is fetched each time.
            string connString = PelneroHelper.GetRallatoConnectionString();
            var dataTable = new DataTable();
            using (var odbcConnection = new OdbcConnection(connString))
            {
                // ConnectionTimeout limits only the wait to open the connection, not how long the
                // command may run.
                odbcConnection.ConnectionTimeout = 30;
                odbcConnection.Open();
                using (var odbcCommand = new OdbcCommand(cmdText, odbcConnection))
                {
                    var odbcDataReader = await odbcCommand.ExecuteReaderAsync();
                    // With no rows, the table is returned with no columns, and ConvertDataTable
                    // then yields an empty list.
                    if (!await odbcDataReader.ReadAsync())
                    {
                        return dataTable;
                    }

                    // Columns are built after the first successful read, from the reader's field
                    // names, with only a name set on each.
                    BuildColumnData(dataTable, odbcDataReader);
                    AddDataRow(dataTable, odbcDataReader);

                    while (await odbcDataReader.ReadAsync())
                    {
                        AddDataRow(dataTable, odbcDataReader);
                    }

                    odbcDataReader.Close();
                }
            }

            return dataTable;
        }

        //Build the table columns from the reader's fields
        private void BuildColumnData(DataTable table, System.Data.Common.DbDataReader odbcDataReader)
        {
            // Field names must be unique within the result, because the column collection rejects
            // a second column with the same name.
            for (var i = 0; i < odbcDataReader.FieldCount; i++)
                table.Columns.Add(new DataColumn()
                {
                    ColumnName = odbcDataReader.GetName(i)
                });
        }

        //Read data rows ans add it to the table
        private void AddDataRow(DataTable table, System.Data.Common.DbDataReader odbcDataReader)
        {
            // Cells whose value is DBNull are left unset and keep the new row's DBNull default.
            // GetItem later turns them into empty strings.
            DataRow dataRow = table.NewRow();
            for (var j = 0; j < odbcDataReader.FieldCount; j++)
            {
                if (odbcDataReader[j] != DBNull.Value)
                    dataRow[j] = odbcDataReader[j];
            }

            table.Rows.Add(dataRow);
        }

        //Convert native data table to dotnet object (Container)
        private List<T> ConvertDataTable<T>(DataTable table)
        {
            // Row order is kept, and each row becomes one object.
            return table.Rows
                .Cast<DataRow>()
                .Select(row => GetItem<T>(row))
                .ToList();
        }

        //Convert a single data row to the type specified
        private T GetItem<T>(DataRow row)
        {
            // Each column is compared with every public property, ignoring case. A match receives
            // the cell as trimmed text with each comma replaced by |@, so the commas that
            // ToMemoryStreamCSV writes remain the only field separators. Example: a cell of '
            // Smith, Jr ' becomes 'Smith|@ Jr'.
            Type type = typeof(T);
            // T needs a public parameterless constructor, which every row class here has.
            T result = Activator.CreateInstance<T>();

            foreach (DataColumn col in row.Table.Columns)
            {
                foreach (PropertyInfo info in type.GetProperties())
                {
                    try
                    {
                        if (info.Name.Equals(col.ColumnName, StringComparison.InvariantCultureIgnoreCase))
                        {
                            info.SetValue(result, Convert.ToString(row[col.ColumnName]).Trim().Replace(",", "|@"), null);
                        }
                    }
                    catch(Exception e)
                    {
                        // A property that cannot be set is logged and left as it was, and the
                        // remaining columns are still mapped.
                        Logger.LogError(e);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Asks SydatraClient for a presigned URL for the object key, writes the CSV into a memory
        /// stream and uploads that stream to the URL. The key is returned so that callers can log
        /// it.
        /// </summary>
        private async Task<String> UploadDataToS3<T>(List<T> data, String entity)
        {
            var now = new DateTimeOffset(DateTime.UtcNow, TimeSpan.Zero);

            var executionTime = now.ToUnixTimeSeconds();

            var automatorName = "Pelnero";

            // The key holds the UTC Unix time in seconds, so two uploads of the same entity within
            // the same second would get the same name. For example:
            // Treatments/<seconds>-Pelnero-Treatments.csv.
            var s3ObjectName = $"{entity}/{executionTime}-{automatorName}-{entity}.csv";

            var getPresignedUrlResponse = await SydatraClient.GetS3UploadUrlForAnalyzeData(s3ObjectName, CancellationToken.None);

            using (var memoryStream = new MemoryStream())
            {
                ToMemoryStreamCSV(data, memoryStream);
                await SydatraClient.UploadDataStreamToAwsS3(getPresignedUrlResponse.uploadUrl, memoryStream);
            }

            return s3ObjectName;
        }

        /// <summary>
        /// Writes a header line and then one line per item. Columns are the public instance
        /// properties sorted by name, so a Treatment file starts with AdaProcedureCode, Amount and
        /// AppointmentId whatever the declaration order. Null property values become empty fields,
        /// because String.Join writes a null element as empty text.
        /// </summary>
        private void ToMemoryStreamCSV<T>(List<T> data, MemoryStream memoryStream)
        {
            var properties = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance).OrderBy(p => p.Name).ToArray();

            // GetBytes does not emit a byte order mark. The second argument makes invalid
            // surrogate characters throw instead of being replaced.
            var utf8Encoder = new UTF8Encoding(true, true);

            var header = String.Join(", ", properties.Select(p => p.Name)) + "\n";
            var headerBytes = utf8Encoder.GetBytes(header);

            memoryStream.Write(headerBytes, 0, header.Length);

            foreach (var item in data)
            {
                //Concatenate the fields of the object once (prevent multiple calls of GetValue)
                var line = String.Join(",", properties.Select(p => p.GetValue(item, null))) + "\n";
                var lineBytes = utf8Encoder.GetBytes(line);

                memoryStream.Write(lineBytes, 0, lineBytes.Length);
            }
        }
    }
}

/*
 * Builds help-page URLs from a business region and a help topic and opens them in the system's
 * default handler. A static constructor fills two lookup tables once: a base address per region
 * and a percent-encoded page path per topic. GenerateHelpUrl joins the region base and the topic
 * path, using defaults for missing keys. Both OpenHelp overloads go through it; the string
 * overload first parses the text into a HelpTopic.
 */
#region

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using Rallato.Common.Insurance;

#endregion

namespace Rallato.Common.Helpers
{
    public static class ContextSensitiveHelpController
    {
        /// <summary>
        /// Maps each region to a base address that ends with the fragment prefix, so a topic path
        /// can be appended directly with no separator.
        /// </summary>
        private static readonly Dictionary<EBusinessRuleRegion, string> CountriesBaseUrls;

        /// <summary>
        /// Maps each topic to a page path relative to the help root. The paths are percent-encoded
        /// because they sit inside the URL fragment: %2F stands for a slash and %20 for a space.
        /// </summary>
        private static readonly Dictionary<HelpTopic, string> HelpLinkUrls;

        /// <summary>
        /// Runs once, before any member is first used, so the tables are filled before
        /// GenerateHelpUrl or OpenHelp reads them; an exception here would leave the type unusable
        /// for the rest of the process.
        /// </summary>
        static ContextSensitiveHelpController()
        {
            // Both tables must exist before the initializers run, because those only assign
            // through the indexer.
            CountriesBaseUrls = new Dictionary<EBusinessRuleRegion, string>();
            HelpLinkUrls = new Dictionary<HelpTopic, string>();
            InitializeCountriesBaseUrlsDictionary();
            InitializeHelpLinkUrlsDictionary();
        }

        /// <summary>
        /// USA and Australia share one base address and Canada has its own. The USA entry also
        /// serves as the default in GenerateHelpUrl, so removing it would make every call throw
        /// KeyNotFoundException.
        /// </summary>
        private static void InitializeCountriesBaseUrlsDictionary()
        {
            CountriesBaseUrls[EBusinessRuleRegion.USA] = "https://help.example/Pelnero/Help/index.htm#t=";
            CountriesBaseUrls[EBusinessRuleRegion.Canada] = "https://help.example/PelneroCanada/Help/index.htm#t=";
            CountriesBaseUrls[EBusinessRuleRegion.Australia] = "https://help.example/Pelnero/Help/index.htm#t=";
        }

        /// <summary>
        /// HelpTopic.Pelnero must stay mapped, because GenerateHelpUrl uses it for any topic
        /// missing here.
        /// </summary>
        private static void InitializeHelpLinkUrlsDictionary()
        {
            // Indexer assignment replaces an existing entry without error, so assigning the same
            // topic twice keeps only the later path.
            HelpLinkUrls[HelpTopic.Pelnero] = "Pelnero_overview.htm";
            // Most module entries point at an overview page inside that module's folder under
            // mergedProjects.
            HelpLinkUrls[HelpTopic.FamilyFile] = "mergedProjects%2FFamily%20File%2FFamily_File_overview.htm";
            HelpLinkUrls[HelpTopic.AppointmentBook] = "mergedProjects%2Fapptbook%2FAppointment_Book_overview.htm";
            HelpLinkUrls[HelpTopic.PatientChart] = "mergedProjects%2FChart%2FPatient_Chart_overview.htm";
            HelpLinkUrls[HelpTopic.TreatmentPlanner] =
                "mergedProjects%2FTreatment%20Planner%2FTreatment_Planner_overview.htm";
            HelpLinkUrls[HelpTopic.PerioChart] = "mergedProjects%2FPerio%20Chart%2FPerio_Chart_overview.htm";
            // The Ledger folder also holds the claim processing, credit balance, electronic
            // payment, scheduler, payment agreement and provider credit balance pages registered
            // further down.
            HelpLinkUrls[HelpTopic.Ledger] = "mergedProjects%2FLedger%2FLedger_overview.htm";
            // Nested subfolders are encoded the same way, one %2F per level, so this claim page
            // sits three folders deep below mergedProjects.
            HelpLinkUrls[HelpTopic.ProcessInsuranceClaim] =
                "mergedProjects%2FLedger%2FProcessing_claims%2FProcessing_Dental_Insurance_Claims%2FProcessing_insurance_claims_overview.htm";
            HelpLinkUrls[HelpTopic.AllocatingCreditBalances] =
                "mergedProjects%2FLedger%2FAllocating_credit_balances.htm";
            HelpLinkUrls[HelpTopic.OfficeManager] = "mergedProjects%2FOffice%20Manager%2FOffice_Manager_overview.htm";
            HelpLinkUrls[HelpTopic.DocumentCenter] =
                "mergedProjects%2FDocument%20Center%2FDocument_Center_overview.htm";
            HelpLinkUrls[HelpTopic.Questionnaires] =
                "mergedProjects%2FQuestionnaires%2FQuestionnaires_overview.htm";
            HelpLinkUrls[HelpTopic.HealthHistory] =
                "mergedProjects%2FHealth%20History%2FHealth_History_overview.htm";
            HelpLinkUrls[HelpTopic.OfficeJournal] =
                "mergedProjects%2FOffice%20Journal%2FOffice_Journal_overview.htm";
            HelpLinkUrls[HelpTopic.LabCaseManager] =
                "mergedProjects%2FLab%20Case%20Manager%2FLab_Case_Manager_overview.htm";
            HelpLinkUrls[HelpTopic.TreatmentManager] =
                "mergedProjects%2FTreatment%20Manager%2FTreatment_Manager_overview.htm";
            HelpLinkUrls[HelpTopic.CollectionsManager] =
                "mergedProjects%2FCollections%20Manager%2FCollections_Manager_overview.htm";
            HelpLinkUrls[HelpTopic.ListManager] =
                "mergedProjects%2FOffice%20Manager%2FReference_Utilities%2FInsurance_Maintenance%2FList_Manager_overview.htm";
            // This path goes through two nested report folders, and the individual report topics
            // registered at the end share the same prefix.
            HelpLinkUrls[HelpTopic.Reports] =
                "mergedProjects%2FPelnero%20Reports%2FPelnero_Reports%2FPelnero_Reports_overview.htm";
            HelpLinkUrls[HelpTopic.eDex] = "mergedProjects%2FeDex%2FeDex_overview.htm";
            // The two appointment list topics point into an Appointment_lists subfolder of the
            // apptbook folder.
            HelpLinkUrls[HelpTopic.AppointmentList] =
                "mergedProjects%2Fapptbook%2FAppointment_lists%2FAppointment_lists_overview.htm";
            HelpLinkUrls[HelpTopic.AppointmentBookList] =
                "mergedProjects%2Fapptbook%2FAppointment_lists%2FAppointment_Book_lists_overview.htm";
            HelpLinkUrls[HelpTopic.InsuranceInformation] =
                "mergedProjects%2FFamily%20File%2FInsurance_Information%2FInsurance_Information.htm";
            // The Practice Advisor pages mix .htm and .html endings; each path is used exactly as
            // written, so the extension must match the published file.
            HelpLinkUrls[HelpTopic.DailyHuddleReport] =
                "mergedProjects%2FOffice%20Manager%2FPractice_Advisor%2FDaily_Huddle_Report.htm";
            HelpLinkUrls[HelpTopic.RunningHuddleReport] =
                "mergedProjects%2FOffice%20Manager%2FPractice_Advisor%2FRunning_the_Daily_Huddle_Report.htm";
            HelpLinkUrls[HelpTopic.AdvisorHistoryReport] =
                "mergedProjects%2FOffice%20Manager%2FPractice_Advisor%2FViewing_reports_generated_previously.html";
            HelpLinkUrls[HelpTopic.SetupScheduledPatientSummaryAndLists] =
                "mergedProjects%2FOffice%20Manager%2FPractice_Advisor%2FSetting_up_the_scheduled_patients_summary_and_lists.htm";
            HelpLinkUrls[HelpTopic.PracticeAdvisorReport] =
                "mergedProjects%2FOffice%20Manager%2FPractice_Advisor%2FPractice_Advisor_report.html";
            HelpLinkUrls[HelpTopic.SetupPracticeAdvisor] =
                "mergedProjects%2FOffice%20Manager%2FPractice_Advisor%2FSetting_up_the_Practice_Advisor.html";
            HelpLinkUrls[HelpTopic.RunningPracticeAdvisor] =
                "mergedProjects%2FOffice%20Manager%2FPractice_Advisor%2FRunning_the_Practice_Advisor_report.html";
            HelpLinkUrls[HelpTopic.AssignPaymentType] =
                "mergedProjects%2FOffice%20Manager%2FPractice_Advisor%2FAssigning_payment_types.html";
            HelpLinkUrls[HelpTopic.AssignProvider] =
                "mergedProjects%2FOffice%20Manager%2FPractice_Advisor%2FAssigning_providers.html";
            HelpLinkUrls[HelpTopic.SetupProductionBenchmarks] =
                "mergedProjects%2FOffice%20Manager%2FPractice_Advisor%2FSetting_up_production_benchmarks.html";
            HelpLinkUrls[HelpTopic.SetupOtherBenchmarks] =
                "mergedProjects%2FOffice%20Manager%2FPractice_Advisor%2FSetting_up_other_benchmarks.html";
            // Procedure code setup lives two folders below Office Manager, under Practice_Setup
            // and then Procedure_Code_Setup.
            HelpLinkUrls[HelpTopic.ProcedureCodeSetup] =
                "mergedProjects%2FOffice%20Manager%2FPractice_Setup%2FProcedure_Code_Setup%2FProcedure_code_setup.htm";
            // A topic's folder need not match its enum name; only the stored path decides which
            // page opens.
            HelpLinkUrls[HelpTopic.BridaTo] =
                "mergedProjects%2FOther%20Features%2FDXWeb_Toolbar%2FDXWeb_Toolbar_overview.htm";
            HelpLinkUrls[HelpTopic.ContinuingCare] =
                "mergedProjects%2FOther%20Features%2FContinuing_Care%2FContinuing_Care_overview.htm";
            HelpLinkUrls[HelpTopic.PracticeAnalysis] =
                "mergedProjects%2FOffice%20Manager%2FPractice_Analysis%2FPractice_Analysis_overview.htm";
            // PerioTerms opens the data entry section page of the perio chart help rather than an
            // overview.
            HelpLinkUrls[HelpTopic.PerioTerms] =
                "mergedProjects%2FPerio%20Chart%2FUsing_Perio%2FThe_Data_Entry_section_overview.htm";
            HelpLinkUrls[HelpTopic.EnteringElectronicInsurancePayments] =
                "mergedProjects%2FLedger%2FEntering_electronic_insurance_payments.htm";
            HelpLinkUrls[HelpTopic.ReportsAndTaskScheduler] =
                "mergedProjects%2FLedger%2FReports_and_Tasks_Scheduler_overview.htm";
            HelpLinkUrls[HelpTopic.PaymentManager] =
                "mergedProjects%2FLedger%2FSetting_Up_Financial_Arrangements%2FPayment_Agreements%2FEntering_payment_agreement_payments_with_Payment_Agreement_Manager.htm";
            HelpLinkUrls[HelpTopic.EnterPaymentsPaymentManager] =
                "mergedProjects%2FLedger%2FSetting_Up_Financial_Arrangements%2FPayment_Agreements%2FEntering_payments_in_Payment_Agreement_Manager.htm";
            HelpLinkUrls[HelpTopic.ProviderCreditBalancesManager] =
                "mergedProjects%2FLedger%2FProvider_Credit_Balances_Manager_overview.htm";
            // Each report topic maps to a page about running that report, kept in the same folder
            // as the Reports overview.
            HelpLinkUrls[HelpTopic.AccountsReceivableTrendsReport] =
                "mergedProjects%2FPelnero%20Reports%2FPelnero_Reports%2FRunning_an_Accounts_Receivable_Trends_Report.htm";
            HelpLinkUrls[HelpTopic.AdjustmentSummaryReport] =
                "mergedProjects%2FPelnero%20Reports%2FPelnero_Reports%2FRunning_an_Adjustment_Summary.htm";
            HelpLinkUrls[HelpTopic.ContinuingCareStatisticsReport] =
                "mergedProjects%2FPelnero%20Reports%2FPelnero_Reports%2FRunning_Continuing_Care_Statistics.htm";
            HelpLinkUrls[HelpTopic.DailyProviderTransactionsReport] =
                "mergedProjects%2FPelnero%20Reports%2FPelnero_Reports%2FRunning_the_Daily_Provider_Transactions_Report.htm";
            HelpLinkUrls[HelpTopic.InsurancePaymentSummaryReport] =
                "mergedProjects%2FPelnero%20Reports%2FPelnero_Reports%2FRunning_an_Insurance_Payment_Summary.htm";
            HelpLinkUrls[HelpTopic.InsuranceTransactionAnalysisReport] =
                "mergedProjects%2FPelnero%20Reports%2FPelnero_Reports%2FRunning_an_Insurance_Transaction_Analysis.htm";
            HelpLinkUrls[HelpTopic.NewPatientSummaryReport] =
                "mergedProjects%2FPelnero%20Reports%2FPelnero_Reports%2FRunning_a_New_Patient_Summary.htm";
            HelpLinkUrls[HelpTopic.PaymentSummaryReport] =
                "mergedProjects%2FPelnero%20Reports%2FPelnero_Reports%2FRunning_a_Payment_Summary.htm";
            HelpLinkUrls[HelpTopic.PracticeGoalsAnalysisReport] =
                "mergedProjects%2FPelnero%20Reports%2FPelnero_Reports%2FRunning_a_Practice_Goals_Analysis.htm";
            HelpLinkUrls[HelpTopic.ProcedureSummaryReport] =
                "mergedProjects%2FPelnero%20Reports%2FPelnero_Reports%2FRunning_a_Procedure_Summary.htm";
            HelpLinkUrls[HelpTopic.ProviderAgingReport] =
                "mergedProjects%2FPelnero%20Reports%2FPelnero_Reports%2FRunning_a_Provider_Aging_Report.htm";
            HelpLinkUrls[HelpTopic.ReferralAnalysisReport] =
                "mergedProjects%2FPelnero%20Reports%2FPelnero_Reports%2FRunning_a_Referral_Analysis.htm";
            HelpLinkUrls[HelpTopic.ScheduleSummaryReport] =
                "mergedProjects%2FPelnero%20Reports%2FPelnero_Reports%2FRunning_a_Schedule_Summary_Report.htm";
            HelpLinkUrls[HelpTopic.ScheduledProductionForecastReport] =
                "mergedProjects%2FPelnero%20Reports%2FPelnero_Reports%2FRunning_a_Scheduled_Production_Forecast.htm";
        }

        /// <summary>
        /// Never fails for unknown inputs: an unlisted region uses the USA base and an unlisted
        /// topic uses the Pelnero overview. For example Canada with Ledger gives the Canada base
        /// followed by "mergedProjects%2FLedger%2FLedger_overview.htm".
        /// </summary>
        public static string GenerateHelpUrl(EBusinessRuleRegion country, HelpTopic topic)
        {
            var result = CountriesBaseUrls[EBusinessRuleRegion.USA];
            if (CountriesBaseUrls.ContainsKey(country))
            {
                result = CountriesBaseUrls[country];
            }

            // A cast such as (HelpTopic)999 that matches no declared member is simply absent from
            // the table and takes the else branch.
            if (HelpLinkUrls.ContainsKey(topic))
            {
                result += HelpLinkUrls[topic];
            }
            else
            {
                result += HelpLinkUrls[HelpTopic.Pelnero];
            }

            // For example, Australia with Reports gives the base it shares with USA followed by
            // the Reports path.
            return result;
        }

        public static void OpenHelp(HelpTopic topic)
        {
            try
            {
                // The region is read from BussinessRegionGetter.BusinessRuleRegion on each call,
                // so a region change applies to the next call. UseShellExecute lets the shell open
                // the address with the registered browser; without it, Process.Start would try to
                // run the URL as an executable file and fail.
                Process.Start(new ProcessStartInfo(GenerateHelpUrl(BussinessRegionGetter.BusinessRuleRegion, topic))
                {
                    UseShellExecute = true
                });
            }
            catch
            {
                // Any exception from starting the process ends here and is reported only through
                // this message box; nothing is rethrown.
                MessageBox.Show(@"Failed to launch web browser.", @"Sample Clinic Software", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Topic names match case-insensitively, so "ledger" selects HelpTopic.Ledger; unparsable
        /// text opens the Pelnero overview instead.
        /// </summary>
        public static void OpenHelp(string topic)
        {
            // TryParse also accepts numeric text, so "5" parses even if 5 is not a declared topic;
            // such a value then takes the fallback in GenerateHelpUrl. Null or empty text fails
            // the parse.
            if (!Enum.TryParse(topic, true, out HelpTopic tag))
            {
                tag = HelpTopic.Pelnero;
            }

            OpenHelp(tag);
        }
    }
}

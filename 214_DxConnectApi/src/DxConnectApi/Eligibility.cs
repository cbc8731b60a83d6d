/*
 * Requests dental insurance eligibility for one patient: it builds a request from the patient and
 * provider records, sends it through DigitalHighwayCommands, and writes a successful answer into
 * the native database through RALLATO_AddEligibilityStatus. Alongside that, RequestEligibility
 * starts a background worker that opens the web eligibility page in the default browser, logging
 * in with an encrypted token built from login data that is fetched once and cached in the
 * instance. Errors and missing setup are reported through message boxes, and a missing-credentials
 * exception offers to open the settings application through the launcher found by the base class.
 */
using DxConnectApi.DigitalHighway;
using System;
using System.IO;
using System.Web;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using DxConnectApi.Data;
using Rallato.POAssist;
using Logger = BRIVINO.eServices.DigitalHighway.Logging.Logger;
using BRIVINO.eServices.DigitalHighway;
using Rallato.Common;

namespace DxConnectApi
{
    public class Eligibility : DigitalHighwayExtensionBase
    {
        private ECentralLoginData eCentralLoginData;
        private readonly Patient patient;
        private readonly Provider provider;

        [DllImport("Rallato32.DLL", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        static extern int RALLATO_InTutorMode();

        /// <summary>
        /// Flag 1 makes the check attempt a real connection to the host of the given URL.
        /// </summary>
        [DllImport("wininet.dll")]
        private extern static bool InternetCheckConnection(string url, int flags, int reserved);

        /// <summary>
        /// A return above zero is treated as a saved status by RequestAndSaveEligibilityStatus.
        /// </summary>
        [DllImport("rallato32.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern int RALLATO_AddEligibilityStatus(
            ushort hSession,
            int lPatId,
            short sStatus,
            short month, //1 - 12
            short day, //1 - 31
            short year, //1970 - 2040
            string Description
        );

        public Eligibility(int patientId, string providerId)
        {
            patient = new Patient(patientId);
            provider = new Provider(providerId);
        }

        /// <summary>
        /// Uses the patient's primary provider, so the patient record has to be loaded before the
        /// provider.
        /// </summary>
        public Eligibility(int patientId)
        {
            patient = new Patient(patientId);
            provider = new Provider(patient.PrimaryProviderId);
        }

        public bool RequestEligibility()
        {
            // A return of 1 means the sample database is connected; nothing is requested then and
            // the method returns false.
            if (RALLATO_InTutorMode() != 1)
            {
                if (IsDigitalHighwayInstalled())
                {
                    // The browser worker runs in the background while the status request below
                    // runs synchronously on the caller's thread, so each may show its own message
                    // boxes independently.
                    StartEligibilityURLThread();
                    return RequestAndSaveEligibilityStatus();
                }
                else
                {
                    MessageBox.Show("The latest version of eSync must be installed in order to request Insurance Eligibility for a patient.\n\nPlease contact Support at 800-555-0100 to have eSync installed.",
                        "Eligibility", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            else
            {
                MessageBox.Show(
                "Pelnero is currently connected to the Sample Database.\n\nTo ensure no real patient information is written to the Sample database all eServices applications have been stopped and may not be restarted until Pelnero is reconnected to your live database.\n\nTo reconnect to your live database close all Pelnero modules and restart Pelnero.",
                "Pelnero Dental Systems", MessageBoxButtons.OK);
            }

            return false;
        }

        public void StartEligibilityURLThread()
        {
            var worker = new System.ComponentModel.BackgroundWorker();
            worker.DoWork += Worker_DoWork;
            // No completion handler is attached; exceptions are caught inside Worker_DoWork
            // itself.
            worker.RunWorkerAsync();
        }

        private void Worker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                string url = GetIdentPath();
                // Reachability is probed over plain http on the bare host, but the page is then
                // opened over https; if the probe fails nothing is shown.
                if (InternetCheckConnection("http://" + url, 1, 0))
                {
                    url = "https://" + url + "/outside_login.jsp";
                    var login = GetECentralLoginData();

                    // Without login data, or with an empty user id, the page is silently not
                    // opened.
                    if (login != null && login.UserId != null && login.UserId.Length > 0)
                    {
                        ShowUrl(url, GetPostParameters(login));
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("[E]Unable to get Eligibility request : " + ex.Message);
                MessageBox.Show("Unable to get Eligibility request. Make sure eServices is set up properly, that your internet is configured properly and connected, then try again.", "Eligibility",
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        public void ShowUrl(string url, string postData)
        {
            if (postData != null)
            {
                // Example: host/outside_login.jsp with postData goto=... becomes
                // host/outside_login.jsp?goto=..., so any encrypted token travels in the query
                // string.
                url = url + '?' + postData;
            }

            try
            {
                // Starting a URL hands it to the shell, which opens it in the default browser
                // rather than running an executable.
                System.Diagnostics.Process.Start(url);
            }
            catch (Exception ex)
            {
                Console.WriteLine("[E]Unable to get launch url : " + ex.Message);
                MessageBox.Show("An error occurred while trying to access the computer's browser", "Eligibility", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        public static string GetIdentPath()
        {
            string url;
            string overridePath;
            if (GetOverridePath(out overridePath))
            {
                url = overridePath;
            }
            else
            {
                // Without an override the business rule region picks the host: USA gets the first
                // host, every other region the second.
                url = BussinessRegionGetter.BusinessRuleRegion == EBusinessRuleRegion.USA
                        ? "portal.example"
                        : "portal-ca.example";
            }

            return url;
        }

        private static bool GetOverridePath(out string overrideValue)
        {
            bool wasOverridden = false;
            overrideValue = String.Empty;

            // The override comes from the Ident/IdentPath application setting and defaults to
            // empty, which matches no branch.
            string overrideString = Rallato.Shared.Nondb.RegFuncs.GetAppSettingsString("Ident", "IdentPath", string.Empty);
            // Comparisons ignore case, so qa or QA select the same host as Qa, while a value such
            // as Development matches nothing and GetIdentPath falls back to the region host. Dev
            // is tested last but only matches exactly, so DevOlb never reaches it.
            if (String.Compare(overrideString, "Stage", true, CultureInfo.InvariantCulture) == 0)
            {
                wasOverridden = true;
                overrideValue = "portal1-stg.example";
            }
            else if (String.Compare(overrideString, "Qa", true, CultureInfo.InvariantCulture) == 0)
            {
                wasOverridden = true;
                overrideValue = "portal1-qa.example";
            }
            else if (String.Compare(overrideString, "DevOlb", true, CultureInfo.InvariantCulture) == 0)
            {
                wasOverridden = true;
                overrideValue = "portal2-dev.example";
            }
            else if (String.Compare(overrideString, "DevAlta", true, CultureInfo.InvariantCulture) == 0)
            {
                wasOverridden = true;
                overrideValue = "portal9-dev.example";
            }
            else if (String.Compare(overrideString, "DevNpp", true, CultureInfo.InvariantCulture) == 0)
            {
                wasOverridden = true;
                overrideValue = "portal4-dev.example";
            }
            else if (String.Compare(overrideString, "Dev", true, CultureInfo.InvariantCulture) == 0)
            {
                wasOverridden = true;
                overrideValue = "portal1-dev.example";
            }

            return wasOverridden;
        }


        private string GetPostParameters(ECentralLoginData login)
        {
            StringBuilder builder = new StringBuilder();

            String outStr;
            // On success outStr is rtoken= plus the URL-encoded ciphertext of the user id and
            // password, and goto follows after an ampersand; if encryption fails the query starts
            // at goto and carries no credentials.
            if (Encryption.EncryptURL("rtoken=", "username=" + login.UserId + ", password=" + login.Password, out outStr))
            {
                builder.Append(outStr);
                builder.Append("&goto=");
            }
            else
            {
                builder.Append("goto=");
            }

            // The target path is URL-encoded so its slashes stay inside the goto value; the result
            // looks like rtoken=...&goto=%2fpractice%2f...&suppressPopup=1.
            builder.Append(HttpUtility.UrlEncode("/practice/insurance/eligibility/home.jsp"));
            builder.Append("&suppressPopup=1");

            return builder.ToString();
        }

        public bool RequestAndSaveEligibilityStatus()
        {
            bool success = false;

            try
            {
                var eligibility = new DigitalHighwayCommands();
                // A null result skips every message and the method ends up returning false.
                var t = eligibility.GetEligibilities(GetEligibilityData());

                if (t != null)
                {
                    if (t.status)
                    {
                        // Session handle 0 is passed, eligible maps to 1 or 0, and the creation
                        // date is split into month, day and year shorts. The method returns true
                        // only when the native call returns above zero.
                        if (RALLATO_AddEligibilityStatus(0, t.patientId, (short)(t.eligible ? 1 : 0), (short)t.create_date.Month, (short)t.create_date.Day, (short)t.create_date.Year, t.description) > 0)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }

                    // A failed status with error text is logged and reported; without one, the
                    // user sees statusDescription and may choose to open an information page.
                    if (t.error != null && t.error.Length > 0)
                    {
                        Logger.Error("Eligibility error: " + t.error);
                        MessageBox.Show("Unable to get insurance Eligibility Status via eCentral. Login to eCentral and see Insurance, patient eligibility for more information.", "Eligibility", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    else if (MessageBox.Show("Unable to get insurance Eligibility Status via eCentral. Reason: " + t.statusDescription + " Would you like to find out more about eCentral?", "Eligibility", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        ShowUrl("https://info.example/why_eCentral.jsf", null);
                    }
                }
            }
            catch (ArgumentNullException)
            {
                // An ArgumentNullException from anywhere above is taken to mean missing
                // credentials; answering Yes opens the settings view through the launcher.
                if (MessageBox.Show(
                        "Your eCentral User Name and Password must be set up in eSync Settings before processing Patient Eligibility requests.  Would you like to do this now?",
                        "Eligibility", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    string launchPath = GetLauncherPath();
                    if (launchPath != null)
                    {
                        string path = Path.Combine(launchPath, ESYNC_APPLICATION_LAUNCHER);
                        string arguments = @"/ApplicationPath:""..\Open Interface Client\BRIVINO.OpenInterface.Client.Shell.exe /navigation=settings"" /ApplicationName:""Open Interface Client""";
                        // The launcher is only started when its signature check passes, and it
                        // runs with its own folder as working directory.
                        if (CertValidator.CertificateChecker.EnsureFileIsProperlySigned(path, false))
                        {
                            //Don't wait for the exit, because the app runs forever
                            RunProcess(path, arguments, launchPath, false);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("[E]Unable to get Eligibility request : " + ex.Message);
                MessageBox.Show("Unable to get Eligibility request. Make sure eServices is set up properly, that your internet is configured properly and connected, then try again.", "Eligibility",
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            // Reaching this line, whether after an error or after a null or failed result, gives
            // false; true only comes from the native save above.
            return success;
        }

        private SendEligibilityData GetEligibilityData()
        {
            // The request nests SendEligibility inside SendEligibilities inside
            // SendEligibilityData, and the relationship to the primary subscriber is sent as the
            // text of PriInsRelationship.
            var e = new SendEligibility
            {
                id = patient.PatientId,
                patient = new EligibilityPatient
                {
                    first_name = patient.FirstName,
                    last_name = patient.LastName,
                    bDay = patient.BirthDate,
                    relationship_code = patient.PriInsRelationship.ToString()
                }
            };

            if (provider != null)
            {
                e.ProvidersTIN = provider.AdaId;
                e.ProviderNPI = provider.NPI;
            }

            // Subscriber and payor are only filled for a patient with primary dental insurance;
            // otherwise they are left unset in the request.
            if (patient.HasPrimaryDentalIns)
            {
                e.subscriber = new EligibilitySubscriber
                {
                    id = patient.PrimaryDentalInsuranceIDNum,
                    first_name = patient.PrimaryDentalInsuranceSubscriber.FirstName,
                    last_name = patient.PrimaryDentalInsuranceSubscriber.LastName,
                    bDay = patient.PrimaryDentalInsuranceSubscriber.BirthDate,
                    group_number = patient.PrimaryDentalInsurance.GroupNum,
                    group_plan = patient.PrimaryDentalInsurance.GroupName
                };

                e.payor = new EligibilityPayor
                {
                    id = patient.PrimaryDentalInsurance.PayerId,
                    carrier_name = patient.PrimaryDentalInsurance.CompanyName
                };
            }

            var eligibilities = new SendEligibilities
            {
                eligibility = e
            };

            return new SendEligibilityData()
            {
                eligibilities = eligibilities
            };
        }

        private ECentralLoginData GetECentralLoginData()
        {
            try
            {
                // Called from the background worker; the result is fetched once and cached, and on
                // an exception a message box is shown and the cached value, null until a fetch has
                // succeeded, is returned, so a later call tries again.
                if (eCentralLoginData == null)
                {
                    var eligibility = new DigitalHighwayCommands();
                    eCentralLoginData = eligibility.GetECentralLoginData();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("[E]Unable to get eCentral Data : " + ex.Message);
                MessageBox.Show("Unable to get eCentral Data. Make sure eServices is set up properly, that your internet is configured properly and connected, then try again.", "Eligibility",
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            return eCentralLoginData;
        }
    }
}

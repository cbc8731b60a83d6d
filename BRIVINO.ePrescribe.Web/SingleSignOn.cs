using System;
using System.Configuration;
using System.Text;
using System.Web;
using BRIVINO.ePrescribe.Common;
using BRIVINO.ePrescribe.Data.Common;

namespace BRIVINO.ePrescribe.Web
{
    /// <summary>
    /// Builds the page that the browser view loads to sign on to the ePrescribe website: a form
    /// that posts the user, the patient and the sign-on mode to the website's sign-on address.
    /// </summary>
    public static class SingleSignOn
    {
        // configuration keys for the environment-specific sign-on address
        private const string testSsoUrlKey = "ePrescribeSsoTest";
        private const string liveSsoUrlKey = "ePrescribeSsoLive";

        /// <summary>
        /// Returns an empty string when no user is known or no sign-on address is configured for
        /// the operating mode; the caller then reports that sign-on could not be created.
        /// </summary>
        public static string GetSsoHtml(Guid userGuid, Guid patientGuid, SingleSignOnMode ssoMode, OperatingMode opMode)
        {
            string key = opMode == OperatingMode.Test ? testSsoUrlKey : opMode == OperatingMode.Live ? liveSsoUrlKey : null;
            string url = key == null ? null : ConfigurationManager.AppSettings[key];

            if (userGuid == Guid.Empty || string.IsNullOrWhiteSpace(url))
            {
                TraceLog.LogError(string.Format("SingleSignOn.GetSsoHtml: No user or no sign-on address for mode {0}", opMode));
                return string.Empty;
            }

            StringBuilder html = new StringBuilder();
            html.Append("<html><body onload=\"document.forms[0].submit()\">");
            html.AppendFormat("<form method=\"post\" action=\"{0}\">", HttpUtility.HtmlAttributeEncode(url));
            html.AppendFormat("<input type=\"hidden\" name=\"UserGUID\" value=\"{0}\"/>", userGuid);
            if (ssoMode == SingleSignOnMode.Patient)
            {
                html.AppendFormat("<input type=\"hidden\" name=\"PatientGUID\" value=\"{0}\"/>", patientGuid);
            }
            html.AppendFormat("<input type=\"hidden\" name=\"Mode\" value=\"{0}\"/>", ssoMode);
            html.Append("</form></body></html>");
            return html.ToString();
        }
    }
}

using System;
using System.Diagnostics;
using Rallato.Common;

namespace Rallato.Shared.UIPOAssist
{
    /// <summary>A new message in the workstation's mail program, for the module that asks.</summary>
    public class EmailSender
    {
        private readonly EPelneroModule _module;

        public EmailSender(EPelneroModule module)
        {
            _module = module;
        }

        /// <summary>Opens a new message to the address (subject and body when given); the mail program's error is passed on.</summary>
        public void SendEmail(string address, string subject, string body)
        {
            string uri = "mailto:" + Uri.EscapeDataString(address ?? string.Empty);
            string query = string.Empty;
            if (!string.IsNullOrEmpty(subject)) query += "&subject=" + Uri.EscapeDataString(subject);
            if (!string.IsNullOrEmpty(body)) query += "&body=" + Uri.EscapeDataString(body);
            if (query.Length > 0) uri += "?" + query.Substring(1);
            Process.Start(new ProcessStartInfo(uri) { UseShellExecute = true });
        }
    }
}

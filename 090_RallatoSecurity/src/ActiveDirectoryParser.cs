/*
 * Reads an Active Directory configuration from a JSON file the user picks and extracts the
 * settings for one practice. ImportConfiguration asks GetJSONText for the file contents.
 * GetJSONText returns empty when the dialog is cancelled or fails, and ParseJSON turns empty input
 * into null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Pelnero.Common.Entities;
using Rallato.Common.Helpers;

namespace Rallato.Security
{
    public class ActiveDirectoryParser : IActiveDirectoryParser
    {
        public virtual IActiveDirectoryUserDTO ImportConfiguration(string serialNumber)
        {
            string fileJson = this.GetJSONText();

            return this.ParseJSON(fileJson, serialNumber);
        }

        public IActiveDirectoryUserDTO ParseJSON(string json, string serialNumber)
        {
            if (!String.IsNullOrEmpty(json))
            {
                ActiveDirectoryDTO obj = JsonHelper.FromString<ActiveDirectoryDTO>(json);

                // Takes the first practice whose SerialNumber matches. With no match the users
                // list comes back empty, while the domain and auto logon are still taken from the
                // file.
                List<User> users = obj.PracticeData.Where(x => x.SerialNumber == serialNumber).FirstOrDefault()?.Users;
                return new ActiveDirectoryUserDTO()
                {
                    AutoLogon = obj.AutoLogon,
                    Domain = obj.Domain,
                    Users = users ?? new List<User>(),
                };
            }

            return null;
        }

        /// <summary>
        /// Virtual so that a derived class can supply the text without a file dialog.
        /// </summary>
        protected virtual string GetJSONText()
        {
            var file = this.GetFileName();

            if (!String.IsNullOrEmpty(file))
            {
                return File.ReadAllText(file);
            }

            return String.Empty;
        }

        private String GetFileName()
        {
            try
            {
                OpenFileDialog dlgOpenDirectory = new OpenFileDialog
                {
                    CheckFileExists = true,
                    CheckPathExists = true,
                    Multiselect = false,
                    Title = "Select import active directory settings file.",
                };

                if (dlgOpenDirectory.ShowDialog() == DialogResult.OK)
                {
                    return dlgOpenDirectory.FileName;
                }
            }
            catch (Exception e)
            {
                // Dialog errors are logged and treated like a cancel.
                Console.WriteLine("There was an error extracting " + e.Message);
            }

            return string.Empty;
        }
    }
}

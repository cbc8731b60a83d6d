#region USING DIRECTIVES

using System;
using System.IO;
using System.Windows.Forms;
using System.Data;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using Rallato.BridaTo.BraroTix.Daos;

using RegFuncs = Rallato.Shared.Nondb.RegFuncs;
using Pelnero;

#endregion USING DIRECTIVES

namespace Rallato.BridaTo.BraroTix
{
    internal static class WebSyncLogging
    { 
        [ThreadStatic]
        private static bool inGetPathError;

        #region PUBLIC ROUTINES

        public static void LogSettings(string xmlStr)
        {
            ulong ver = BridaToLegacyLink.GetInternalVersion();
            string path = GetPath();
            string versionStr = "<version>" + ver.ToString() + "</version>";
            var now = DateTime.Now;
            if (String.Empty == xmlStr)
            {
                path = path + "WebSyncSettings" + now.ToString("HH.mm.ss.ff") + ".xml";
                string origFilePath = Rallato.Shared.Nondb.RegFuncs.GetDatabasePath() + "WebSyncSettings.xml";

                try
                {
                    using (StreamReader sr = new StreamReader(origFilePath))
                    {
                        using (StreamWriter writer = new StreamWriter(path, false))
                        {
                            string line;

                            int lineCount = 0;

                            // Read each line in the input file
                            while ((line = sr.ReadLine()) != null)
                            {
                                if (3 == ++lineCount)
                                {
                                    // The webkey element is the third line in the file and 
                                    // we want to put the version before that.
                                    writer.WriteLine(versionStr);
                                }

                                writer.WriteLine(line);
                            }
                            writer.Close();
                        }
                        sr.Close();
                    }
                }
                catch (Exception ex)
                {
                    WebSyncLogging.LogWebSync(ex.Message, false);
                }
            }
            else
            {
                path = path + "OverrideSettings" + now.ToString("HH.mm.ss.ff") + ".xml";

                using (StreamWriter writer = new StreamWriter(path, false))
                {
                    writer.WriteLine(xmlStr);
                    writer.Close();
                }
            }
        }

        public static void LogWebSyncDebug(string msg, bool hasTime)
        {
            #if (DEBUG)
            LogWebSync(msg, hasTime, " WEBSYNCDEBUG: ");
            #endif
        }

        public static void LogWebSync(string msg, bool hasTime)
        {
            LogWebSync(msg, hasTime, " MESSAGE: ");
        }

        public static void LogWebSync(string msg, bool hasTime, string prefix)
        {
            msg = RemoveUserNameAndPassword(msg);

            string path = GetPath();
            var now = DateTime.Now;
            string wsfile = path + "WebSync" + now.ToString("MM-dd-yyyy") + ".log";
            string logStr;

            if (hasTime)
            {
                logStr = now.ToString("M/d/yyyy ");
            }
            else
            {
                logStr = now.ToString() + prefix;
            }
            logStr += msg;

            using (StreamWriter writer = new StreamWriter(wsfile, true))
            {
                writer.WriteLine(logStr);

                if (msg.Contains("WebSync complete") || msg.Contains("been aborted"))
                {
                    //we put a blank line after successfully completed WebSyncs and aborted WebSyncs for improved readability of logfiles
                    writer.WriteLine();
                }

                writer.Close();
            }
        }

        /// <summary>
        /// remove user name and password text from logging messages
        /// </summary>
        /// <param name="msg">string value message, containing the user name and password string.</param>
        /// <returns>The trimmed string message.</returns>
        private static string RemoveUserNameAndPassword(string msg)
        {
            if (msg.Contains("xml_data"))
            {
                // Find the user name and password substring.
                const int finalIndex = 1;
                int indexOfUserName = msg.IndexOf("sp_username=");
                int indexOfPasswordKey = msg.IndexOf("sp_password=");
                if (indexOfUserName >= 0 && indexOfPasswordKey > indexOfUserName)
                {
                    int indexOfPassword = msg.IndexOf("&", indexOfPasswordKey);
                    if (indexOfPassword < 0)
                    {
                        indexOfPassword = msg.Length - 1;
                    }
                    int endIndex = indexOfPassword - indexOfUserName + finalIndex;

                    // Replace that substring with empty string.
                    msg = msg.Remove(indexOfUserName, endIndex);
                }
            }

            return msg;
        }

        public static void LogXML(string origFilePath, string xmlStr, WebSyncType type)
        {
            try
            {
                string path = GetPath();
                var now = DateTime.Now;
                string strType = String.Empty;
                switch (type)
                {
                    case WebSyncType.CorrUp:
                        strType = "Correspondence Upload ";
                        break;
                    case WebSyncType.PatUp:
                        strType = "Patient Upload ";
                        break;
                    case WebSyncType.FamUp:
                        strType = "Family Upload ";
                        break;
                    case WebSyncType.QuestUp:
                        strType = "Questionnaire Upload ";
                        break;
                    case WebSyncType.QuestDown:
                        strType = "Questionnaire Download ";
                        break;
                    case WebSyncType.RefUp:
                        strType = "Referral Upload ";
                        break;
                    case WebSyncType.EligUp:
                        strType = "Eligibility Upload ";
                        break;
                    case WebSyncType.ClaimUp:
                        strType = "Claim Tracking Upload ";
                        break;
                    case WebSyncType.PatPayDown:
                        strType = "Patient Payment Download ";
                        break;
                    case WebSyncType.PatInfoDown:
                        strType = "Patient Information Download ";
                        break;
                    case WebSyncType.PatReqDown:
                        strType = "Patient Request Download ";
                        break;
                    case WebSyncType.ApptConfDown:
                        strType = "Appointment Confirmation Download ";
                        break;
                }
                path = path + strType + now.ToString("HH.mm.ss.ff") + ".dat";

                WebRscRecord pr = new WebRscRecord("-PR-");
                string key = pr.UserId + pr.Password;
                string encryptedStr;

                if (xmlStr != "")
                {
                    encryptedStr = WebSyncLogging.EncryptString(xmlStr, key);

                    using (StreamWriter writer = new StreamWriter(path, false))
                    {
                        writer.WriteLine(encryptedStr);
                        writer.Close();
                    }
                }
                else
                {
                    string contents = System.IO.File.ReadAllText(origFilePath);
                    var xml = new XmlDocument();
                    xml.LoadXml(contents);

                    var usernodes = xml.GetElementsByTagName("user");
                    foreach (XmlNode node in usernodes)
                    {
                        node.RemoveAll();
                    }
                    encryptedStr = WebSyncLogging.EncryptString(xml.InnerXml, key);
                    System.IO.File.WriteAllText(path, encryptedStr);
                }
            }
            catch (Exception ex)
            {
                WebSyncLogging.LogWebSync(ex.Message, false);
            }
        }

        public static string GetPath()
        {
            try
            {
                var now = DateTime.Now;
                string path = Rallato.Shared.Nondb.RegFuncs.GetDatabasePath() + "Toolbar Log\\";

                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                path = path + now.ToString("MM_dd_yy") + "\\";

                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                path = path + SystemInformation.ComputerName + "\\";

                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                return path;
            }
            catch (Exception ex)
            {
                if (!inGetPathError)
                {
                    inGetPathError = true;
                    try
                    {
                        WebSyncLogging.LogWebSync(ex.Message, false);
                    }
                    finally
                    {
                        inGetPathError = false;
                    }
                }
                return string.Empty;
            }
        }

        #endregion PUBLIC ROUTINES

        #region PRIVATE ROUTINES

        private static string EncryptString(string inputStr, string key)
        {
            MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
            byte[] keyhash = hashmd5.ComputeHash(ASCIIEncoding.ASCII.GetBytes(key));
            TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider();
            des.Key = keyhash;
            des.Mode = CipherMode.ECB;
            byte[] inputbuffer = ASCIIEncoding.ASCII.GetBytes(inputStr);
            return Convert.ToBase64String(des.CreateEncryptor().TransformFinalBlock(inputbuffer, 0, inputbuffer.Length));

        }

        #endregion PRIVATE ROUTINES

        public enum WebSyncType { CorrUp, PatUp, FamUp, QuestUp, QuestDown, RefUp, EligUp, ClaimUp, PatPayDown, PatInfoDown, PatReqDown, ApptConfDown };
    }
}

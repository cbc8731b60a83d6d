/*
 * Lets the recurring-task system schedule billing statements. GetRunSettingsString prefills the
 * BillingStatements form from saved XML settings, or asks it to use defaults when none exist, and
 * takes back the new settings bytes and summary from the form. ProcessTask deserializes the stored
 * bytes into BillingStatementData and hands them, with the server date, to
 * BillingStatements.CreateReports. The remaining members describe the task to the scheduler and
 * check the user's permission.
 */
using System;
using System.Drawing;
using System.Text;
using System.Xml.Serialization;
using System.Xml;
using System.IO;

using Rallato.Common.PartnerComponents;
using Rallato.Controls.Core.DataProviders;
using Rallato.Controls.Office.Forms;
using Rallato.Common.RecurringTasks;
using Rallato.Persist.Core;
using Rallato.Shared.Legacy;
using Rallato.Common.Security;

namespace Rallato.Office.API.Managers
{
    public class BillingStatementManager : IRecurringTaskRegisterable, IRecurringTaskManager
    {
        public BillingStatementManager() { }

        // Returns true if new values where given to us.  We need to send back true so we know to release
        // the cached list.
        public bool GetRunSettingsString(byte[] lastSettingsData, out byte[] settingsData, out string lineDescription)
        {
            bool dataRetreived = false;
            settingsData = null;

            BillingStatementData displayedData = new BillingStatementData();

            // A null or empty array means there is nothing to restore, so the form is told to use
            // default data; otherwise a failed restore leaves displayedData as a fresh object with
            // UseDefaultData false.
            if (lastSettingsData == null || lastSettingsData.Length == 0)
                displayedData.UseDefaultData = true;
            else
                ReconstituteBillingStatementData(lastSettingsData, ref displayedData);

            settingsData = BillingStatements.Launch(displayedData, out lineDescription);

            if (settingsData != null)
                dataRetreived = true;

            return dataRetreived;
        }

        private static bool ReconstituteBillingStatementData(
            byte[] serializeData,
            ref BillingStatementData billingStatementData
            )
        {
            bool bRetrieved = false;

            try
            {
                using (MemoryStream st = new MemoryStream(serializeData))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(BillingStatementData));
                    // The ref argument is assigned only after Deserialize succeeds, so on failure
                    // the caller's object is kept and false is returned.
                    billingStatementData = (BillingStatementData)serializer.Deserialize(st);
                    bRetrieved = true;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error Reconstituting Daysheet report: " + ex.Message);
            }

            return bRetrieved;
        }

        /// <summary>
        /// Callback for adding a log item back into the recurring task logs.  This allows a task to report problems and completion
        /// </summary>
        /// <param name="addLogEntryCallback">Callback for adding a log entry</param>
        /// <returns>True if it created the reports, false if it couldn't generate reports.</returns>
        public bool ProcessTask(byte[] settingsData, AddLogData addLogEntryCallback, LifePulse stillAliveCallback)
        {
            bool bRetVal = false;
            StandardizedLogHandler logger = new StandardizedLogHandler(addLogEntryCallback);

            try
            {
                // A null array returns false without a log entry, while an empty array reaches
                // deserialization, fails there, and is logged as unpackable.
                if (settingsData != null)
                {
                    BillingStatementData data = new BillingStatementData();
                    if (ReconstituteBillingStatementData(settingsData, ref data))
                    {
                        // Statements are created for the server's current date.
                        BillingStatements.CreateReports(ServerTime.Date, data);
                        bRetVal = true;
                    }
                    else
                    {
                        logger.LogError("Unable to unpack billing statement settings ");
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from unpacking or report creation is logged and the result stays
                // false.
                logger.LogExceptionError("Unexpected Error generating billing statement", ex);
            }

            return bRetVal;
        }

        public bool CheckUserRights()
        {
            return Password.CheckRights(EPermission.BillingStatements);
        }

        /// <summary>
        /// Despite its name, it serializes a BillingStatementData to UTF-8 XML bytes without
        /// namespace declarations and returns null on any failure, including a null argument.
        /// </summary>
        public byte[] SerializePayPlanData(BillingStatementData theData)
        {
            //Serialize it into a byte[]
            byte[] serializedData = null;

            try
            {
                XmlSerializer serializer = new XmlSerializer(theData.GetType());
                MemoryStream stream = new MemoryStream();
                XmlTextWriter xmltw = new XmlTextWriter(stream, Encoding.UTF8);
                // These writer settings are applied only when the writer exposes a settings
                // object.
                if (xmltw.Settings != null)
                {
                    xmltw.Settings.OmitXmlDeclaration = true;
                    xmltw.Settings.NamespaceHandling = NamespaceHandling.OmitDuplicates;
                }
                serializer.Serialize(xmltw, theData, new XmlSerializerNamespaces(new XmlQualifiedName[] { XmlQualifiedName.Empty }));

                // The writer is closed first so all output is flushed, and only the written
                // bytes are copied.
                xmltw.Close();
                serializedData = stream.ToArray();
            }
            catch (Exception ex)
            {
                Console.WriteLine("There was an error generating the settings XML string : " + ex.Message);
            }

            return serializedData;
        }

        #region IRecurringTaskRegisterable Members

        public string Title
        {
            get { return "Billing Statements"; }
        }

        public string GUID
        {
            // A fixed identifier string; each manager in these files returns a different one.
            get { return "B938D64E-7F1F-48A1-952E-0C0F93FE26AB"; }
        }

        public Bitmap IconImage
        {
            get { return Rallato.Office.API.Properties.Resources.Run_Billing_Statements_32; }
        }

        public string Description
        {
            get { return "Schedule a Billing Statements report"; }
        }

        public string Category
        {
            get { return "Ledger Reports"; }
        }

        public decimal Version
        {
            get { return 1m; }
        }

        public short Priority
        {
            get { return 5; }
        }

        #endregion

    }
}

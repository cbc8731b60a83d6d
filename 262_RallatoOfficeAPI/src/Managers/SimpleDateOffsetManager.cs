using System;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Common.RecurringTasks;

using Rallato.Persist.Common;




using Rallato.Controls.Core.DateRecurrance;
using Rallato.Controls.Office.Forms;

namespace Rallato.Office.API.Managers
{
    /// <summary>
    /// Base for the record-locking tasks; the flavor passed to the constructor picks whether
    /// clinical notes or perio exams are locked and is written into every saved setting.
    /// </summary>
    public abstract class SimpleDateOffsetManager : IRecurringTaskManager, IMonthEndRTask
    {
        ELockFormFlavor _flavor;
        #region Constructor
        internal SimpleDateOffsetManager(ELockFormFlavor flavor)
        {
            _flavor = flavor;
        }
        #endregion Constructor

        #region IRecurringTaskManager
        
        /// <summary>
        /// Returns true only when the user accepted the form and the settings serialized; on cancel
        /// settingsData and lineDescription stay null.
        /// </summary>
        public bool GetRunSettingsString(byte[] lastSettingsData, out byte[] settingsData, out string lineDescription)
        {
            bool rv = false;
            RelativeDateOffset rdf = null;

            settingsData = null;
            // Earlier settings that fail to parse become null, so the form opens without prefilled
            // values.
            if (lastSettingsData != null)
            {
                rdf = ReconstituteRelativeDateOffset(lastSettingsData);
            }

            lineDescription = null;

            IRelativeDateOffsetData data = SimpleRelativeDateForm.Launch(_flavor, rdf);
            if (data != null)
            {
                rdf = new RelativeDateOffset();
                rdf.InternvalOffset = data.InternvalOffset;
                rdf.IntervalValue = data.IntervalValue;
                // The flavor comes from this manager, not from the form, so ProcessTask later
                // locks the same kind of record.
                rdf.Flavor = _flavor;

                lineDescription = GetLineDescription(rdf);
                settingsData = SerializeRelativeDateOffset(rdf);
                if (null != settingsData)
                {
                    rv = true;
                }
            }
            return rv;
        }
        #endregion IRecurringTaskManager
        /// <summary>
        /// Return the current date and time from the database server.
        /// </summary>
        /// <returns>DateTime containing the current time from the database.</returns>
        protected virtual DateTime GetServerDateTime()
        {
            return Connection.GetTheServerTime();
        }

        #region IMonthEndRTask
        public bool GetMonthEndRunSettingsString(DateTime closeMonthDate, out byte[] settingsData,
                            out string lineDescription)
            {
            // Normalized to the first of the month, so only the year and month of the closed month
            // matter.
            closeMonthDate = new System.DateTime(closeMonthDate.Year, closeMonthDate.Month, 1);
            bool rv = false;
            RelativeDateOffset rdf = null;

            rdf = new RelativeDateOffset();
            rdf.InternvalOffset = ERelativeDateOffset.Days;
            // Day count from the first of the following month to the server's current time.
            // Closing March with a server date of May 10 gives 40 days back from May 1. If the
            // server date is still inside that following month, the count is zero or negative.
            rdf.IntervalValue = (GetServerDateTime() - closeMonthDate.AddMonths(1)).Days;
            rdf.Flavor = _flavor;
            
            lineDescription = GetLineDescription(rdf);
            settingsData = SerializeRelativeDateOffset(rdf);
            if (null != settingsData)
            {
                rv = true;
            }               
            return rv;
        }
        #endregion IMonthEndRTask   
        #region Task operation worker methods
        /// <summary>
        /// Build a line description string for the task dialog display to the user.
        /// In pratice this description string should not be too long unless the caller wants it to wrap to a second line
        /// </summary>
        /// <param name="data">object containing the settings currently shown in teh dialog by the user</param>
        /// <returns>A multiline string is allowed to wrap in display window, but second line will have less space.  "Undefined Error" for an unknown flavor</returns>
        private string GetLineDescription(RelativeDateOffset data)
        {
            int interval = data.IntervalValue;
            string preOffsetString = string.Empty;

            // With no offset the interval value is ignored and the text says "today".
            if (data.InternvalOffset == ERelativeDateOffset.None)
            {
                switch (_flavor)
                {
                    case ELockFormFlavor.Perio:
                        return "Lock Perio Exams older than today.";
                    case ELockFormFlavor.ClinicalNote:
                        return "Lock Clinical Notes older than today.";
                    default:
                        return "Undefined Error";
                }
            }

            switch (data.InternvalOffset)
            {
                case ERelativeDateOffset.Days:
                // Any unrecognized offset is described as days.
                default:
                    preOffsetString += " Day(s) ago.";
                    break;

                case ERelativeDateOffset.Months:
                    preOffsetString += " Month(s) ago.";
                    break;

                case ERelativeDateOffset.Weeks:
                    preOffsetString += " Week(s) ago.";
                    break;

                case ERelativeDateOffset.Years:
                    preOffsetString += " Year(s) ago.";
                    break;
            } //switch (data.InternvalOffset)

            switch (_flavor)
            {
                case ELockFormFlavor.Perio:
                    return "Lock Perio Exams older  than " + interval.ToString() + preOffsetString;
                case ELockFormFlavor.ClinicalNote:
                    return "Lock Clinical Notes older  than " + interval.ToString() + preOffsetString;
                default:
                    return "Undefined Error";
            }
        }

        /// <summary>
        /// Lock the clinical notes or perio exams that are older than the date described by the settings
        /// </summary>
        /// <param name="settingsData">byte array returned by GetRunSettingsString</param>
        /// <param name="addLogEntryCallback">Caller field container to return log information to</param>
        /// <param name="stillAliveCallback">Caller provided pinging service.  It is thenvironment reponsibility to
        /// keep any managed code alive that may be dealing with an allocated STAThread, if this call is not made 
        /// periodically (about once every 15-20 secs.).</param>
        /// <returns>true indicates success, false is a failure.</returns>
        public bool ProcessTask(byte[] settingsData, AddLogData addLogEntryCallback, LifePulse stillAliveCallback)
        {
            bool rv = false;
            // Null here covers both unreadable bytes and a null array, since the parse swallows
            // all exceptions.
            RelativeDateOffset rdf = ReconstituteRelativeDateOffset(settingsData);
            if (rdf == null)
            {
                addLogEntryCallback(ELogLevel.Error, "Invalid settings string passed in unable to process task.");
            }
            else
            {
                // The cutoff is computed at run time from the stored offset, so each run moves the
                // cutoff forward.
                DateTime lockDate = rdf.GetRelativeDate;
                // The stored flavor decides the work, not this manager's _flavor.
                switch (rdf.Flavor)
                {
                    case ELockFormFlavor.ClinicalNote:
                        rv = LockClinicalNotes(lockDate);
                        break;
                    case ELockFormFlavor.Perio:
                        rv = LockPerioExams(lockDate);
                        break;
                    default:
                        addLogEntryCallback(ELogLevel.Error, "Invalid settings string passed in unable to process task.");
                        break;
                }
            }
            return rv;
        }

        /// <summary>
        /// Determine whether or not the caller has the rights necessary to run the task
        /// this routine is queried as part of the task check display to indicate whether
        /// or not the task can run
        /// </summary>
        /// <returns>true if task executable, false is not</returns>
        public bool CheckUserRights()
        {
            return true;
        }



        #endregion Task operation worker methods

        #region Rallato common function wrappers
        /// <summary>
        /// Returns false on any failure and reports it only to the console, so callers see just the
        /// bool.
        /// </summary>
        private bool ExecuteCommand(string command)
        {
            bool rv = false;
            try
            {
                // Create connection
                Manager persistManager = new Manager();


                using (Connection conn = persistManager.CreateConnection())
                {
                    conn.ExecuteSQLNonQuery(command, null);
                    rv = true;
                }
               
            }
            catch (Exception exp)
            {
                Console.WriteLine("Error executing command : "
                                    + exp.Message);
            }
            return rv;
        }

        private  bool LockClinicalNotes(DateTime date)
        {
            // Rows created strictly before the cutoff date are locked; the invariant culture keeps
            // the date text the same on any machine locale.
            string comand2 = "UPDATE admin.ClinicalNote SET LockedDate = CURRENT_DATE WHERE CreateDateTime  < '"
                            +  date.ToString("yyyy/M/d", CultureInfo.InvariantCulture) + "'";

            return ExecuteCommand(comand2);
        }

        private  bool LockPerioExams(DateTime date)
        {
            // Exams are marked as history with the same strictly-before rule on periodate.
            string comand2 = "UPDATE admin.periomouth SET history = 1 WHERE periodate <  '"
                            + date.ToString("yyyy/M/d", CultureInfo.InvariantCulture) + "'";



            return ExecuteCommand(comand2);
        }
        #endregion Rallato common function wrappers

        #region Serialization and deserialization
        /// <summary>
        /// The hideous serialization and deserialization methods that need to be implemented because
        /// Visual Studio did not get the job done when it should have...
        /// </summary>
        /// <param name="serializeData">serialized settings data</param>
        /// <returns>the settings object, or null if the data could not be read</returns>
        public RelativeDateOffset ReconstituteRelativeDateOffset(byte[] serializeData)
        {
            RelativeDateOffset rv = null;

            try
            {
                // Text before the first '<' is dropped. When there is no '<', the whole buffer is
                // kept and the deserializer rejects it.
                int startMarker = 0;
                byte desiredValue = (byte)'<';
                startMarker = Array.IndexOf(serializeData, desiredValue);
                if (startMarker < 0)
                {
                    startMarker = 0;
                }
                int count = (serializeData.Length - startMarker);
                byte[] appRuntrimmedBuf = new byte[count];
                Array.Copy(serializeData, startMarker, appRuntrimmedBuf, 0, count);

                using (MemoryStream sourceStream = new MemoryStream(appRuntrimmedBuf))
                {
                    XmlSerializer xmlStream = new XmlSerializer(typeof(RelativeDateOffset));
                    rv = (RelativeDateOffset)xmlStream.Deserialize(sourceStream);
                }
            }
            catch (Exception exp)
            {
                Console.WriteLine("Error loading settings file : " + exp.Message);
            }

            return rv;

        }

        public byte[] SerializeRelativeDateOffset(RelativeDateOffset serializeMe)
        {
            byte[] rv = null;

            try
            {

                XmlSerializer xmlStream = new XmlSerializer(serializeMe.GetType());
                MemoryStream memoryStream = new MemoryStream();

                // UTF-8 is fixed here, so stored settings are always read back as UTF-8.
                XmlTextWriter writer = new XmlTextWriter(memoryStream, System.Text.Encoding.UTF8);
                if (writer.Settings != null)
                {
                    writer.Settings.OmitXmlDeclaration = true;
                    writer.Settings.NamespaceHandling = NamespaceHandling.OmitDuplicates;
                }
                xmlStream.Serialize(writer, serializeMe,
                                        new XmlSerializerNamespaces(new XmlQualifiedName[] { XmlQualifiedName.Empty }));
                // ToArray returns only the bytes written to the stream.
                writer.Flush();
                rv = memoryStream.ToArray();
                writer.Close();
            }
            catch (Exception exp)
            {
                Console.WriteLine("There was an error generating the settings XML string : " + exp.Message);
            }

            return rv;
        }

        #endregion Serialization and deserialization
    }

}

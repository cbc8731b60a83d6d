/*
 * Builds the SQL Anywhere implementation of LocalData from eight table DALs. The constructor
 * creates the DALs and exposes them through the base class properties. Connect then hands every
 * DAL the same authenticated connection, so Connect must return true before any data call or
 * schema check. Schema work goes to a lazily created PracticeDatabaseUpdater, whose progress
 * events are re-raised through the base class.
 */
using BRIVINO.ePrescribe.Data.Common;
using System;
using iAnywhere.Data.SQLAnywhere;

namespace BRIVINO.ePrescribe.Data.Specialty
{
    public class SpecialtyDAL : LocalData
    {
        /// <summary>
        /// One connection is shared by all eight table DALs. It stays null until Connect succeeds.
        /// </summary>
        private SAConnection dvConnection;
        /// <summary>
        /// The updater is created on the first UpdateSchema call and then reused, so its progress
        /// handler is attached only once.
        /// </summary>
        private PracticeDatabaseUpdater practiceDataUpdater;

        private LicenseDAL                  _licenseDAL;
        private LogonUserDAL                _logonUserDAL;
        private MedicationDAL               _medicationDAL;
        private PatientDAL                  _patientDAL;
        private ProviderDAL                 _providerDAL;
        private SiteDAL                     _siteDAL;
        private UserDAL                     _userDAL;
        private LocalPropertyDAL            _localPropertyDAL;

        //------------------------------------------------------------------------
        public SpecialtyDAL()
        {
            //----------
            _licenseDAL = new LicenseDAL();

            //Each local DAL instance is assigned to the matching property of the base class.
            this.LicenseData = _licenseDAL;
            //----------
            _logonUserDAL = new LogonUserDAL();
            this.LogonUserData = _logonUserDAL;
            //----------
            _patientDAL = new PatientDAL();
            this.PatientData = _patientDAL;
            //----------
            _providerDAL = new ProviderDAL();
            this.ProviderData = _providerDAL;
            //----------
            _siteDAL = new SiteDAL();
            this.SiteData = _siteDAL;
            //----------
            _userDAL = new UserDAL();
            this.UserData = _userDAL;
            //----------
            _medicationDAL = new MedicationDAL();
            this.MedicationData = _medicationDAL;
            //----------
            _localPropertyDAL = new LocalPropertyDAL();
            this.LocalPropertyData = _localPropertyDAL;
        }
        //------------------------------------------------------------------------
        public override bool Connect(CommandLineParameters commandLineParms)
        {
            bool connectionSuccessful = false;

            // A leading "Connectstring=" is removed from commandLineParms.Database itself, so the
            // caller's object holds the stripped value afterwards.
            if (commandLineParms.Database.StartsWith("Connectstring="))
            {
                commandLineParms.Database = commandLineParms.Database.Remove(0, "Connectstring=".Length);
            }

            dvConnection = PracticeDatabase.ConnectToDatabase(commandLineParms.Database);

            if (dvConnection != null)
            {
                // Every DAL exposed through the base class must be assigned here. A DAL left out
                // of this list keeps whatever connection it had before.
                _licenseDAL.dvConnection = dvConnection;
                _logonUserDAL.dvConnection = dvConnection;
                _patientDAL.dvConnection = dvConnection;
                _providerDAL.dvConnection = dvConnection;
                _siteDAL.dvConnection = dvConnection;
                _userDAL.dvConnection = dvConnection;
                _medicationDAL.dvConnection = dvConnection;
                _localPropertyDAL.dvConnection = dvConnection;

                // False means ConnectToDatabase returned null, and the DALs keep their earlier
                // connections.
                connectionSuccessful = true;
            }

            return connectionSuccessful;
        }

        //------------------------------------------------------------------------
        public override void Disconnect()
        {
            // The connection is closed but the reference is kept. A later SchemaUpdateRequired
            // returns false, and UpdateSchema reports a closed database and returns false.
            if (dvConnection != null)
            {
                PracticeDatabase.CloseConnection(dvConnection);
            }
        }
        //------------------------------------------------------------------------
        public override bool SchemaUpdateRequired()
        {
            // Call this only after Connect has returned true, because dvConnection is passed on
            // without a null check.
            return PracticeDatabaseUpdater.DatabaseUpdateRequired(dvConnection);
        }
        //------------------------------------------------------------------------
        public override bool UpdateSchema()
        {
            if (practiceDataUpdater == null)
            {
                practiceDataUpdater = new PracticeDatabaseUpdater();
                practiceDataUpdater.SchemaUpdateProgress += new EventHandler<SchemaUpdateEventArgs>(practiceDataUpdater_SchemaUpdateProgress);
            }

            // The result is true when the schema was already current or every remaining step
            // succeeded.
            return practiceDataUpdater.UpdateDatabase(dvConnection);
        }
        /// <summary>
        /// Re-raises the updater's progress through the base class's OnSchemaUpdateProgress, so
        /// listeners on this object receive the messages.
        /// </summary>
        void practiceDataUpdater_SchemaUpdateProgress(object sender, SchemaUpdateEventArgs e)
        {
            OnSchemaUpdateProgress(e);
        }
    }
}

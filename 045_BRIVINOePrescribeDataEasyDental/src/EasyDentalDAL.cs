using System;
using BRIVINO.ePrescribe.Common;
using System.Data.Odbc;
using BRIVINO.ePrescribe.Data.Common;

namespace BRIVINO.ePrescribe.Data.EasyDental
{
	/// <summary>
	/// The EasyDentalDAL class is the external interface to the Data Access Layer for the Easy Dental bridge.
	/// This class instantiates the concrete DAL classes that implement functionality that is specific to Easy Dental.
	/// </summary>
	public class EasyDentalDAL : LocalData
	{
		private OdbcConnection deConnection = null;
		private LicenseDAL licenseDAL = null;
		private PatientDAL patientDAL = null;
		private ProviderDAL providerDAL = null;
		private SiteDAL siteDAL = null;
		private UserDAL userDAL = null;
		private LocalPropertyDAL localPropertyDAL = null;

		/// <summary>
		/// Constructor. Instantiate EasyDentalDAL
		/// </summary>
		public EasyDentalDAL()
		{
			// Each concrete DAL is also exposed through the matching base property, so callers
			// using LocalData reach the Easy Dental implementations.
			this.licenseDAL = new LicenseDAL();
			base.LicenseData = this.licenseDAL;
			this.patientDAL = new PatientDAL();
			base.PatientData = this.patientDAL;
			this.providerDAL = new ProviderDAL();
			base.ProviderData = this.providerDAL;
			this.siteDAL = new SiteDAL();
			base.SiteData = this.siteDAL;
			this.userDAL = new UserDAL();
			base.UserData = this.userDAL;
			this.localPropertyDAL = new LocalPropertyDAL();
			base.LocalPropertyData = this.localPropertyDAL;
		}

		/// <summary>
		/// Open a database connection. 
		/// </summary>
		/// <param name="commandLineParms">CommandLineParameters</param>
		/// <returns>bool Success or failure</returns>
		public override bool Connect(CommandLineParameters commandLineParms)
		{
			bool retVal = false;

			// The connection is shared by every DAL below; each one is given the same object only
			// after it opened, so on failure they keep a null connection and any later call on
			// them throws.
			this.deConnection = PracticeDatabase.ConnectToDatabase(commandLineParms.Database, true);
			if (this.deConnection != null)
			{
				this.licenseDAL.deConnection = this.deConnection;
				this.patientDAL.deConnection = this.deConnection;
				this.providerDAL.deConnection = this.deConnection;
				this.siteDAL.deConnection = this.deConnection;
				this.userDAL.deConnection = this.deConnection;
				this.localPropertyDAL.deConnection = this.deConnection;

				retVal = true;
			}

			return retVal;
		}

		/// <summary>
		/// Close an existing database connection. 
		/// </summary>
		public override void Disconnect()
		{
			if (this.deConnection != null)
			{
				// The connection field is not cleared, so a later Connect replaces it and the DALs
				// are pointed at the new one.
				PracticeDatabase.CloseConnection(this.deConnection);
			}
		}

		/// <summary>
		/// Determine whether a database schema update is required
		/// </summary>
		public override bool SchemaUpdateRequired() 
		{
			// Always false: this bridge never asks for a schema change.
			bool retVal = false;

			return retVal;
		}

		/// <summary>
		/// Update Database schema if necessary
		/// </summary>
		public override bool UpdateSchema()
		{
			// Always reports success, since no schema change is ever made.
			bool retVal = true;

			return retVal;
		}
	}

    public class PracticeDatabase
    {
        public static OdbcConnection ConnectToDatabase(string connectionString, bool updateDatabaseVersion)
        {
            // Returns null both for an empty connection string and for any failure to open, so
            // callers only need the null check.
            OdbcConnection dentalEaseConnection = null;
            try
            {
                // A null string is not caught here; it reaches the OdbcConnection constructor and
                // any exception from Open is logged and turned into null.
                if (connectionString != "")
                {
                    dentalEaseConnection = new OdbcConnection(connectionString);
                    dentalEaseConnection.Open();
                }
                else
                {
                    TraceLog.LogError("PracticeDatabase.ConnectToDatabase: Connection string is invalid");
                }
            }
            catch (Exception e)
            {
                TraceLog.LogError("Error Connecting to Database", e);
                dentalEaseConnection = null;
            }

            return dentalEaseConnection;
        }

        public static void CloseConnection(OdbcConnection deConnection)
        {
            if(deConnection != null) 
            {
                // Only an open connection is closed; a broken or already closed one is left as it
                // is.
                if (deConnection.State == System.Data.ConnectionState.Open) 
				{
                    deConnection.Close();
                }
            }
        }
    }
}

#region File Information
/**********************************************************************
File:	LocalData/LocalData.cs 

**********************************************************************/
#endregion

namespace BRIVINO.ePrescribe.Data.Common
{
    #region Using Region
    using System;
    using System.IO;

    using BRIVINO.ePrescribe.Common;

    #endregion

	/// <summary>
	/// Abstract base for a local data store. Derived classes supply connecting, disconnecting,
	/// detecting a needed schema update and applying it. The base holds one replaceable data-access
	/// reference per record kind and raises SchemaUpdateProgress for any listeners.
	/// </summary>
	public abstract class LocalData {

		/************** Common DB Connections ********************/

		#region Connect / Disconnect
		public abstract bool Connect(CommandLineParameters commandLineParms);
		public abstract void Disconnect();
		#endregion
		
		/********************** Schema Updates ********************/

		#region Check / Update Schema

        public event EventHandler<SchemaUpdateEventArgs> SchemaUpdateProgress;

        /// <summary>
        /// These references are plain settable properties with no checks, so each stays null until
        /// something assigns it.
        /// </summary>
        public ILicenseDAL LicenseData { get; set; }

        public ILogonUserDAL LogonUserData { get; set; }

        public IMedicationDAL MedicationData { get; set; }

        public IAllergyDAL AllergyData { get; set; }

        public IPatientDAL PatientData { get; set; }

        public IProblemDAL ProblemData { get; set; }

        public IProviderDAL ProviderData { get; set; }

        public ISiteDAL SiteData { get; set; }

        public IUserDAL UserData { get; set; }

        public ILocalPropertyDAL LocalPropertyData { get; set; }


        public abstract bool SchemaUpdateRequired();
		
		public abstract bool UpdateSchema();

        /// <summary>
        /// Protected and virtual so that derived classes can raise the event, which C# allows only
        /// inside the declaring class, and can override how it is raised.
        /// </summary>
        protected virtual void OnSchemaUpdateProgress(SchemaUpdateEventArgs args)
        {
            // With no subscribers the event is null, and invoking it would throw
            // NullReferenceException.
            if (null != SchemaUpdateProgress)
            {
                SchemaUpdateProgress(this, args);
            }
        }
        #endregion Check / Update Schema

	} // end abstract class LocalData
}

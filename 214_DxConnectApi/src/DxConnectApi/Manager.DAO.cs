using Rallato.Common;
using Rallato.POAssist;
using Rallato.POAssist.Documents;
using Rallato.POAssist.Progress.Items;
using Rallato.Questionnaire;
using Rallato.Shared.Legacy;

namespace DxConnectApi
{
    public partial class Manager
    {
        #region Constructor

        /// <summary>
        /// Constructor attempts to initialize the DB
        /// </summary>
        public Manager()
        {
            // A failed initialization is not an error here; each public method calls InitializeDB
            // again and returns its own failure result.
            InitializeDB();
        }

        /// <summary>
        /// Initializes the DB
        /// </summary>
        /// <returns>A boolean that determines if the DB was initialized properly</returns>
        public bool InitializeDB()
        {
            // Once initialization succeeds, later calls return at once. A failure is not cached,
            // so every call retries until one succeeds.
            return _DBInitialized || (_DBInitialized = LegacyFuncs.InitRallato32WithoutUIStartup());
        }

        /// <summary>
        /// Returns the common directory associated with the Pelnero installation
        /// </summary>
        /// <returns></returns>
        public string GetPelneroCommonPath()
        {
            return Rallato.Shared.Nondb.RegFuncs.GetDatabasePath();
        }
        #endregion

        #region Intergrated Functions

        /// <summary>
        /// Retrieves the path of the Pelnero executable
        /// </summary>
        /// <returns>The directory path</returns>
        public string GetPelneroExePath()
        {
            return Rallato.Shared.Nondb.RegFuncs.GetPelneroExePath();
        }
        #endregion
    }
}

using FeatureFlipper.Interfaces;
using System;
using System.Linq;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.Shared.Nondb;

namespace FeatureFlipper
{
	/// <summary>
	/// Reads and writes toggles under the "Features" section, either in local settings or through
	/// database stored procedures.
	/// </summary>
	public class FeatureFlipperDao : IFeatureFlipperDao
	{

		private const string SECTION_NAME = "Features";

		public int GetRallatoDataInt(string key)
		{
			return RegFuncs.ReadInfInt(SECTION_NAME, key, 0);

		}

		public void SetRallatoDataInt(string key, int value)
		{
			RegFuncs.WriteInfValue(SECTION_NAME, key, value);
		}

		public void SetRegistryInt(string key, int value)
		{
			RegFuncs.WriteAppSettings(SECTION_NAME, key, value);
		}

		public int GetRegistryInt(string key)
		{
			return (int)RegFuncs.ReadAppSettings(SECTION_NAME, key, 0);
		}

		public int GetDBFeatureEnabled(string key)
		{
			// Stays 0 when the query throws, so a failed database read reports the feature as
			// disabled to callers comparing against 1.
			int enabled = 0;
            var parms = new[]
            {
                new SPParamTuple("featureName", key),

            };

            using (var con = Manager.GetNewConnection())
            {
                try
                {
                    // Assumes the procedure returns at least one row whose first value casts to
                    // int; an empty result throws and is caught, leaving 0.
                    enabled = (int) con.ExecuteSQLQuerySelect("CALL admin.p_sp_isfeatureenabled(?)", parms).First();

                }
                catch (Exception ex)
                {
                    Console.WriteLine("An error occurred getting feature flipper data: " + ex.Message);
                }
            }

            return enabled;

		}

		/// <summary>
		/// The use case passes 1 to enable, 0 to disable and 2 to reset to default.
		/// </summary>
		public void SetDbFeature(string key, short setEnabled)
		{
            var parms = new[]
            {
                new SPParamTuple("featureName", key),
                new SPParamTuple("setEnabled", setEnabled)

            };

            using (var con = Manager.GetNewConnection())
            {
                try
                {

                  con.ExecuteStoredProc("admin.p_sp_featureflipperdbset", parms);

                }
                catch (Exception ex)
                {
                    // Failures are logged and rethrown, so callers can tell the write did not happen.
                    Console.WriteLine("An error occurred getting feature flipper data: " + ex.Message);
                    throw;
                }
            }

        }

	}
}

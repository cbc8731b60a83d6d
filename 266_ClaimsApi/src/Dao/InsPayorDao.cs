using ClaimsApi.Dao_Interfaces;
using Rallato.Persist.Common;
using Rallato.PORep.Claims;

namespace ClaimsApi.Dao
{
    /// <summary>
    /// This DAO is responsible for interacting with Insurance Payor Table.
    /// </summary>
    public class InsPayorDao : IInsPayorDao
    {
        /// <summary>
        /// The value returned when no payor record matches.
        /// </summary>
        private static readonly string DEFAULT_RETURN_VALUE = "B";

        /// <summary>
        /// Returns the participation level of the first matching record. An unknown id, an empty
        /// result or a null result gives "B".
        /// </summary>
        public string GetParticipationLevelByPayorId(string payorId, IConnection con)
        {
            // Find Participation Level by Payor ID
            var insurancePayorRecords = InsurancePayorRecord.GetByPayorId(con, payorId);

            // The null-conditional makes a null list compare false, so it falls through to the
            // default.
            if (insurancePayorRecords?.Count > 0)
            {
                return insurancePayorRecords[0].ParticipationLevel;
            }

            return DEFAULT_RETURN_VALUE;
        }
    }
}

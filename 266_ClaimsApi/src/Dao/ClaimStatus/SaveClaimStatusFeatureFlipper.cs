/*
 * Reports whether saving raw claim status is switched on, from the Features option of that name;
 * only a stored value of exactly "1" turns it on.
 */
using ClaimsApi.Dao_Interfaces.ClaimStatus;
using Rallato.PORep.Misc;

namespace ClaimsApi.Dao.ClaimStatus
{
    public class SaveClaimStatusFeatureFlipper : ISaveClaimStatusFeatureFlipper
    {
        public bool IsSaveRawClaimStatusFeatureAvailable()
        {
            OptionsRecord optionRecord = new OptionsRecord("Features", "IsSaveRawClaimStatusFeatureAvailable", "0");
            return optionRecord.Optionvalue.Equals("1");
        }
    }
}

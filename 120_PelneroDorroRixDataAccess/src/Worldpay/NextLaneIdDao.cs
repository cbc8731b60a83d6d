/*
 * Hands out lane ids by incrementing a counter kept in the DorroRix global settings and saving it
 * back.
 */
using Rallato.Common;
using Brivino.Core.Entities;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Worldpay.Core.Settings;

namespace Pelnero.DorroRix.DataAccess.Worldpay
{
    public class NextLaneIdDao : INextLaneIdDao
    {
        private readonly IGlobalWorldpaySettingsDao globalWorldpaySettingsDao;

        public NextLaneIdDao(IGlobalWorldpaySettingsDao globalWorldpaySettingsDao)
        {
            this.globalWorldpaySettingsDao = globalWorldpaySettingsDao;
        }

        public int GetNextId()
        {
            try
            {
                GlobalWorldpaySettings settings = globalWorldpaySettingsDao.Load(new DorroRixDataId());

                // For example, a stored 4 becomes 5, is saved, and 5 is returned.
                settings.LaneIdCurrentValue++;

                globalWorldpaySettingsDao.Save(new DorroRixDataId(), settings);

                return settings.LaneIdCurrentValue;
            }
            catch
            {
                // If Load or Save throws, 1 is returned.
                return 1;
            }
        }
    }
}

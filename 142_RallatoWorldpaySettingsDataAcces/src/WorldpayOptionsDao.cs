using Pelnero.Common.Entities.Worldpay;
using Rallato.PORep.Misc;
using Rallato.Persist.Core;
using Brivino.Core.Entities;
using System;

namespace Rallato.WorldpaySettings.DataAccess
{
    public class WorldpayOptionsDao : IWorldpayOptionsDao
    {
        public WorldpayOptionsDao()
        {
        }

        /// <summary>
        /// Removes the merchant credentials.
        /// </summary>
        /// <param name="dataId"></param>
        public void RemoveMerchantCredentialsRecord(IDataId dataId)
        {
            RemoveDatabaseRecord(dataId);
        }

        /// <summary>
        /// Removes the database record.
        /// </summary>
        /// <param name="dataId"></param>
        private void RemoveDatabaseRecord(IDataId dataId)
        {
            // The record key is the pair ("PaymentMerchantCredentials", settingsId), so each
            // account kind stores its credentials under its own settings key.
            string settingsId = WorldpayDataIdConverter.GetSettingsId(dataId);
            OptionsRecord optionsRecord = null;
            using (Connection conn = Manager.GetNewConnection())
            {
                conn.Open(true);
                try
                {
                    // If the constructor throws, optionsRecord stays null and the fallback below
                    // does nothing.
                    optionsRecord = new OptionsRecord("PaymentMerchantCredentials", settingsId, String.Empty, conn);
                    //Directly delete the record instead of setting the value to string.empty.
                    optionsRecord.Delete(conn);
                    conn.Commit();
                }
                catch
                {
                    //If deleting record fails, try to update the Optionsvalue field to string.empty
                    try
                    {
                        // The blanking fallback needs a constructed record. Any failure in the
                        // fallback is swallowed, so a caller is never told that removal failed.
                        if (optionsRecord != null)
                        {
                            optionsRecord.Optionvalue = string.Empty;
                            optionsRecord.Update(conn);
                            conn.Commit();
                        }
                    }
                    catch { }
                }
                finally
                {
                    // Close runs on every path, whether or not a commit happened.
                    conn.Close();
                }
            }
        }
    }
}

/*
 * Keeps global merchant settings as JSON in the options table, one row per settings id under the
 * PaymentMerchantCredentials section, with the older XML file as a fallback. Save tries to update
 * the existing row, inserts a new row when the update fails, and then clears the XML file once the
 * DorroRix row is stored. Load reads the row and turns to the XML file only when the row can't be
 * loaded; it returns empty settings when neither source yields anything. Every row lookup and
 * every insert passes the id through GetSettingsId first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelnero.DorroRix.DataAccess.Worldpay;
using Rallato.Common;
using Rallato.Common.Helpers;
using Rallato.Common.Security;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.PORep.Misc;
using Rallato.Shared.Legacy;
using Rallato.WorldpaySettings.DataAccess;
using Brivino.Core.Entities;
using Brivino.Logging;
using Brivino.Pos.Worldpay.Core.Settings;

namespace Pelnero.DorroRix.DataAccess.Worldpay
{
    public class GlobalWorldpaySettingsDao : IGlobalWorldpaySettingsDao
    {
        private readonly GlobalWorldpaySettingsXmlDao globalWorldpaySettingsXmlDao;

        private readonly ILog log = Logging.MakeLogger(typeof(GlobalWorldpaySettingsDao));

        public GlobalWorldpaySettingsDao(GlobalWorldpaySettingsXmlDao globalWorldpaySettingsXmlDao)
        {
            this.globalWorldpaySettingsXmlDao = globalWorldpaySettingsXmlDao;
        }

        public void Save(IDataId dataId, GlobalWorldpaySettings settings)
        {
            using Connection connection = Manager.GetNewConnection();
            // Name and TerminalId are taken from dataId and written into the caller's own settings
            // object before it is serialized, so the caller sees these changes.
            string settingsId = WorldpayDataIdConverter.GetSettingsId(dataId);
            settings.Name = WorldpayDataIdConverter.GetName(dataId);
            settings.TerminalId = WorldpayDataIdConverter.GetTerminalId(dataId);
            connection.Open();
            bool isSuccessful;

            BasicRallatoDao rallatoDao = new BasicRallatoDao((IConnection)(object)connection);
            try
            {
                // Any failure while loading or updating, including a missing row, leaves
                // isSuccessful false so that the insert below runs. An exception from Insert is
                // not caught, and the using block still disposes the connection.
                OptionsRecord optionsRecord = LoadOptionsRecord(settingsId, rallatoDao);
                optionsRecord.Optionvalue = Rallato.Common.Helpers.JsonHelper.ToJson(settings);
                isSuccessful = rallatoDao.Update(optionsRecord);
            }
            catch
            {
                isSuccessful = false;
            }

            if (!isSuccessful)
            {
                // Insert runs when no row exists yet. It is given the same mapped id as the
                // lookup, so an empty id is stored under "DorroRix" and found again on load.
                isSuccessful = rallatoDao.Insert(BuildOptionsRecord(GetSettingsId(settingsId), settings));
            }

            connection.Close();

            if (!isSuccessful)
            {
                // Reaching here means both the update and the insert reported failure.
                throw new System.Exception($"WorldPay global settings failed to save for settings id: {settingsId}.");
            }
            else
            {
                CleanUpWorldPayFileSettingsIfApplicable(settingsId);
            }
        }

        private void CleanUpWorldPayFileSettingsIfApplicable(string settingsId)
        {
            // Only the DorroRix settings were ever kept in the XML file, so only they are cleared.
            if (settingsId.Equals("DorroRix"))
            {
                try
                {
                    // A failure to rewrite the file is only logged, so the cleanup never undoes a
                    // database save that already succeeded.
                    globalWorldpaySettingsXmlDao.RemoveSettingsFromFile();
                }
                catch
                {
                    log.Info("WorldPay File settings not altered");
                }
                
            }
        }

        public GlobalWorldpaySettings Load(IDataId dataId)
        {
            log.Info("Loading Worldpay Settings from Options Table.");

            using Connection connection = Manager.GetNewConnection();
            string settingsId = WorldpayDataIdConverter.GetSettingsId(dataId);

            // Without an id only DorroRix settings can be looked up, because the lookup maps an
            // empty id to "DorroRix"; other data ids get empty settings.
            if (string.IsNullOrWhiteSpace(settingsId) && !(dataId is DorroRixDataId))
            {
                return new GlobalWorldpaySettings();
            }

            try
            {
                BasicRallatoDao rallatoDao = new BasicRallatoDao((IConnection)connection);
                // Any failure here, such as a missing row or JSON that can't be read back, falls
                // through to the XML file.
                var settings = Rallato.Common.Helpers.JsonHelper.FromString<GlobalWorldpaySettings>(LoadOptionsRecord(settingsId, rallatoDao).Optionvalue);
                log.Info($"Load success, Id: {settingsId}");
                return settings;
            }
            catch
            {
                log.Info("Could not load Worldpay Settings from Options table, trying XML file");
                try
                {
                    var settings = globalWorldpaySettingsXmlDao.Load();

                    // File settings without an AccountToken count as absent and give empty
                    // settings, not partial ones.
                    if (settings == null || string.IsNullOrWhiteSpace(settings.AccountToken))
                    {
                        log.Info($"Load success, Id: {settingsId}, NOT found in Worldpay Settings XML file.");
                        return new GlobalWorldpaySettings();
                    }
                    else
                    {
                        log.Info($"Load success, Id: {settingsId} found in Worldpay Settings XML file.");
                        log.Debug("Worldpay Settings XML file, SHOULD NOT GET HERE!");
                        return settings;
                    }
                }
                catch
                {
                    // The XML fallback reports failure only through logs and empty settings, so
                    // callers can't tell a missing row from a failed read.
                    log.Info($"Load ERROR - Id: {settingsId}, NOT found in Worldpay Settings XML file.");
                    return new GlobalWorldpaySettings();
                }
            }
        }

        public void Remove(IDataId dataId)
        {
            var settingsId = WorldpayDataIdConverter.GetSettingsId(dataId);

            using Connection connection = Manager.GetNewConnection();
            // A missing row or a failed delete is only logged, so Remove doesn't throw for
            // settings that are absent.
            try
            {
                BasicRallatoDao rallatoDao = new BasicRallatoDao((IConnection)connection);
                OptionsRecord optionsRecord = LoadOptionsRecord(settingsId, rallatoDao);
                rallatoDao.Delete(optionsRecord);
            }
            catch
            {
                log.Error($"Could not remove account id {settingsId} from options table.");
            }
        }

        public Dictionary<IDataId, GlobalWorldpaySettings> LoadAll()
        {
            throw new NotSupportedException();
        }

        private static OptionsRecord LoadOptionsRecord(string settingsId, BasicRallatoDao rallatoDao)
        {
            // The key is the section name plus the mapped id. A false result from Load becomes an
            // exception, so every caller handles not-found in its catch block.
            if (!rallatoDao.Load<OptionsRecord>(new object[]
            {
                OptionSection.PaymentMerchantCredentials.ToString(),
                GetSettingsId(settingsId)
            }, out var outObj))
            {
                throw new System.Exception("Load Options Record failed.");
            }

            return outObj;
        }

        private static string GetSettingsId(string settingsId)
        {
            // An empty id maps to the "DorroRix" key.
            return string.IsNullOrEmpty(settingsId) ? "DorroRix" : settingsId;
        }

        /// <summary>
        /// Builds the insert row with the same section and JSON encoding that Save and
        /// LoadOptionsRecord use, keyed by the id the caller has already mapped.
        /// </summary>
        private OptionsRecord BuildOptionsRecord(string settingsId, GlobalWorldpaySettings settings)
        {
            GlobalWorldpaySettings globalSettings = settings;
            return new OptionsRecord
            {
                Optionsection = OptionSection.PaymentMerchantCredentials.ToString(),
                Optionkey = settingsId,
                Optionvalue = Rallato.Common.Helpers.JsonHelper.ToJson(globalSettings)
            };
        }
    }
}

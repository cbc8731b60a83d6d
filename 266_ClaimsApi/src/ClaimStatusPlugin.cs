/*
 * Handles incoming CLAIM_STATUS socket messages. Execute parses the JSON and tags pass-through
 * report entries, may store the raw message, and then saves the parsed statuses. Only when that
 * save reports success does it send acknowledgements to the URLs carried in the message. The save
 * and acknowledgement steps run under one static lock, so they handle one message at a time, while
 * parsing and the raw save run outside it. The DAOs and the feature flipper sit in static fields
 * that virtual getters fill lazily, so every instance shares them and a subclass can replace them.
 */
using ClaimsApi.Business;
using ClaimsApi.Dao;
using ClaimsApi.Dao.ClaimStatus;
using ClaimsApi.Dao_Interfaces;
using ClaimsApi.Dao_Interfaces.ClaimStatus;
using ClaimsApi.Dto;
using Rallato.Common.SocketService;
using Rallato.Persist.Core;
using Brivino.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Threading.Tasks;

namespace ClaimsApi
{
    public class ClaimStatusPlugin : IMessageHandler
    {
        /// <summary>
        /// Static, so every plugin instance waits on the same lock before saving and acknowledging.
        /// </summary>
        private static object lockObject = new object(); 
        private static readonly ILog log = Logging.MakeLogger<ClaimStatusPlugin>();

        /// <summary>
        /// These static fields stay null until the matching Get method first runs; after that every
        /// instance reuses the same object.
        /// </summary>
        private static IAcknowledgementDao acknowledgementDao;
        private static SaveRawClaimStatusDao saveRawClaimStatusDao;
        private static ISaveClaimStatusFeatureFlipper saveClaimStatusFeatureFlipper;

        public string GUID
        {
            get { return "a0e206f9-18bc-4114-a2ce-1802bdfefd96"; }
        }

        public bool CanHandleType(string type)
        {
            // Ordinal, case-sensitive comparison, so a null or differently cased type returns
            // false.
            return "CLAIM_STATUS".Equals(type);
        }

        public void Execute(string message, Func<Task<string>> getToken)
        {
            // Never null: a parse failure yields an empty ServiceDataDto, so the steps below still
            // run, with empty data and acknowledgement lists.
            var serviceDataDto = ParseJsonAndCheckForPassThroughReport(message);

            var saveClaimStatus = new SaveClaimStatusUseCase(null, null, null, null);
            // The original message text is stored, not the tagged JSON. This runs before the lock
            // and whether or not parsing succeeded.
            SaveRawClaimStatusToDb(message, new Manager().CreateConnection());

            lock (lockObject)
            {
                try
                {
                    var didSaveSuccessfully = saveClaimStatus.SaveClaimsStatus(serviceDataDto.Data);

                    // When the save fails, the method returns before acknowledging, so no acks go
                    // out for this message.
                    if (!didSaveSuccessfully)
                    {
                        return;
                    }

                    GetAcknowledgementDao().SendAcks(serviceDataDto.AcknowledgeUrls, getToken);
                }
                catch (Exception exception)
                {
                    // Any exception from the save or from sending acks is logged here and not
                    // rethrown.
                    log.Error("Unable to save claim status", exception);
                }
            }
        }

        private ServiceDataDto ParseJsonAndCheckForPassThroughReport(string message)
        {
            try
            {
                var jsonObject = JObject.Parse(message);

                // A message with no data property throws inside this loop and falls to the catch,
                // which gives an empty result.
                foreach (var token in jsonObject["data"])
                {
                    if (IsAPassThroughReport(token))
                    {
                        AddClaimStatusForPassThroughReport(token);
                    }
                }

                // Deserializing after the tagging lets the added claimStatus values reach
                // ServiceDataDto.Data.
                return jsonObject.ToObject<ServiceDataDto>();
            }
            catch(Exception exception)
            {
                log.Error("Unable to parse the JSON", exception);
            }

            return new ServiceDataDto();
        }

        private void AddClaimStatusForPassThroughReport(JToken token)
        {
            ((JObject)token).Add("claimStatus", "PassThroughReport");
        }

        /// <summary>
        /// Example: an entry with only claimStatusDetail qualifies; giving it either claimStatus or
        /// practiceManagementSystemClaimId excludes it.
        /// </summary>
        private static bool IsAPassThroughReport(JToken token)
        {
            return token["claimStatus"] == null &&
                   token["practiceManagementSystemClaimId"] == null &&
                   token["claimStatusDetail"] != null;
        }

        /// <summary>
        /// Virtual so a subclass can supply its own DAO; the default is created once and kept in
        /// the static field.
        /// </summary>
        protected virtual ISaveRawClaimStatusDao GetSaveRawClaimStatusDao()
        {
            if (saveRawClaimStatusDao == null)
            {
                saveRawClaimStatusDao = new SaveRawClaimStatusDao();
            }

            return saveRawClaimStatusDao;
        }

        protected virtual ISaveClaimStatusFeatureFlipper GetSaveClaimStatusFeatureFlipper()
        {
            if(saveClaimStatusFeatureFlipper == null)
            {
                saveClaimStatusFeatureFlipper = new SaveClaimStatusFeatureFlipper();
            }

            return saveClaimStatusFeatureFlipper;
        }

        private void SaveRawClaimStatusToDb(string claimStatusJson, Rallato.Persist.Common.IConnection connection)
        {
            // When the flipper reports the feature as unavailable, the raw message is not stored
            // at all.
            if (GetSaveClaimStatusFeatureFlipper().IsSaveRawClaimStatusFeatureAvailable())
            {
                GetSaveRawClaimStatusDao().Save(claimStatusJson, connection);
            }
        }

        protected virtual IAcknowledgementDao GetAcknowledgementDao()
        {
            if (acknowledgementDao == null)
            {
                acknowledgementDao = new AcknowledgementDao();
            }

            return acknowledgementDao;
        }
    }
}

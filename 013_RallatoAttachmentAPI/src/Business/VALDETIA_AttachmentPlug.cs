/*
 * Plug for VALDETIA claim targets that collects entity identifiers sent as XML strings through
 * "Add" requests on the target data key. It keeps one identifier per entity type and id. It
 * reports them with an identifier built from the broker's target id when the target data is
 * requested.
 */
using System.Linq;
using Rallato.POAssist.DTOObjects;
using Rallato.Common.Broker;
using System.Collections.Generic;
using Brivino.Logging;

namespace Rallato.AttachmentAPI.Business
{
    public class VALDETIA_AttachmentPlug : AttachmentBasePlug
    {
        private static readonly ILog log = Logging.MakeLogger(typeof(VALDETIA_AttachmentPlug));
        /// <summary>
        /// Kept to read TargetId when the target data is built.
        /// </summary>
        private readonly AttachmentBroker broker;
        /// <summary>
        /// Identifiers in arrival order, unique by EntityType plus EntityId.
        /// </summary>
        private readonly List<AttachmentEntityIdentifier> identifiers;
        public VALDETIA_AttachmentPlug(AttachmentBroker broker) : base(broker)
        {
            this.broker = broker;
            identifiers = new List<AttachmentEntityIdentifier>();
            // The cast selects the handler delegate type for the registration.
            broker.RegisterNewSubscription(TARGETDATA_KEY, "Add", (SubscriptionRequestHandler)AddTargetData);
        }

        protected override AttachmentTargetDataDTO GetTargetDTOData()
        {
            // The target id is used as text for both id and info, e.g. 42 gives "42" for each.
            var ret = new AttachmentTargetDataDTO()
            {
                TargetData = new AttachmentEntityIdentifier()
                {
                    EntityType = "VALDETIAClaim",
                    EntityId = broker.TargetId.ToString(),
                    EnityInfo = broker.TargetId.ToString(),
                }
            };

            // Everything added so far is included, so the DTO reflects all earlier Add requests.
            ret.EntityIndentifiers.AddRange(identifiers);
            return ret;
        }

        private IBrokerRequestResult AddTargetData(string key, string operation, object[] items)
        {
            // Failure is returned for null or empty items, and success for any non-empty set, even
            // if no item parsed. After an exception the result stays Failure, but identifiers
            // added before it are kept.
            IBrokerRequestResult ret = new BrokerRequestResult(EBrokerRequestResult.Failure);
            try
            {
                if (items != null && items.Length > 0)
                {
                    foreach (var item in items)
                    {
                        ConsumeEntityData(item);
                    }
                    ret = new BrokerRequestResult(EBrokerRequestResult.Success);
                }
            }
            catch (System.Exception ex)
            {
                log?.Error($"Exception Encountered adding target data: {ex}");
            }
            return ret;
        }

        private void ConsumeEntityData(object item)
        {
            AttachmentEntityIdentifier entityIdentifier = null;
            // Non-string items are ignored, as are strings that parse to null.
            var xmlString = item as string;
            if (xmlString != null)
            {
                entityIdentifier = AttachmentEntityIdentifier.FromXML(xmlString);
            }

            // A repeat of an existing type and id is dropped, so the first identifier seen is the
            // one kept.
            if (entityIdentifier != null && identifiers.FirstOrDefault(i => i.EntityType == entityIdentifier.EntityType && i.EntityId == entityIdentifier.EntityId) == null)
            {
                identifiers.Add(entityIdentifier);
            }
        }
    }
}

/*
 * Answers broker "Procedures"/"Query" requests by turning each request item into procedure ids and
 * returning ProcedureContainerDTO XML for them. Loaded DTOs are kept in an instance-level list
 * that serves later requests, so only ids not already cached reach the database. An item may be a
 * target-data DTO, an entity identifier, either of those serialized as XML, or a string holding an
 * integer id.
 */
using Rallato.Common.Broker;
using Rallato.POAssist.DTOObjects;
using Rallato.POAssist.Progress;
using Rallato.POAssist.Progress.Items;
using Rallato.Persist.Core;
using Brivino.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rallato.AttachmentAPI.Business
{
    public class ProcedureInfoPlug
    {
        private static readonly ILog log = Logging.MakeLogger(typeof(ProcedureInfoPlug));
        protected readonly AttachmentBroker _broker;
        //procedures don't change that often in POA, let's speed up repeated attachment management
        //don't cache super aggressively because it would be bad if the cached procedure changed
        private readonly List<ProcedureContainerDTO> _procedureCache;

        public ProcedureInfoPlug(AttachmentBroker broker)
        {
            _broker = broker;
            _procedureCache = new List<ProcedureContainerDTO>();
            _broker.RegisterNewSubscription("Procedures", "Query", GetProcedures);
        }

        //method for broker extension
        private IBrokerRequestResult GetProcedures(string key, string operation, object[] items)
        {
            var result = new BrokerRequestResult(EBrokerRequestResult.Undefined);
            if (items != null)
            {
                foreach (var obj in items)
                {
                    //break down the request to what we need to load
                    var ids = GetProcedureIds(obj);
                    // Example: a request for ids 5 and 7 with 5 already cached makes the worklist
                    // just 7. After loading, both DTOs are returned, in cache order rather than
                    // request order.
                    var loadedProcedureIds =
                        _procedureCache.Select(y => y.ProcedureId).ToList();
                    var worklist =
                        ids.Where(x => !loadedProcedureIds.Contains(x)).ToList();

                    //load this list into the cache (if it exists)
                    LoadIntoCache(worklist);

                    //and send all of our DTOs back to the caller from the cache
                    var loaded =
                        _procedureCache.Where(y => ids.Contains(y.ProcedureId))
                        .ToList();
                    foreach (var item in loaded)
                    {
                        result.AddResult(EBrokerRequestResult.Success, item.ToXML());
                    }
                }
            }
            return result;
        }

        private void LoadIntoCache(List<int> loadMeIds)
        {
            try
            {
                // One connection serves the whole batch. If any DTO construction throws, the error
                // is logged and the remaining ids are skipped. DTOs built before the failure stay
                // cached, and the failed ids are simply missing from the reply.
                using (var con = Rallato.Persist.Core.Manager.GetNewConnection())
                {
                    foreach (var i in loadMeIds)
                    {
                        var loaded = new ProcedureContainerDTO(con, i);
                        _procedureCache.Add(loaded);
                    }
                }
            }
            catch (Exception ex)
            {
                log?.Error("Error loading requested claim id for attachment :", ex);
            }
        }

        private List<int> GetProcedureIds(object checkMe)
        {
            var loaded = new List<int>();
            //try to interpret this as one of our objects
            object transl = checkMe;
            // Strings are tried as a serialized AttachmentTargetDataDTO, then as an
            // AttachmentEntityIdentifier, and otherwise parsed as an integer id. Anything left
            // unmatched is logged as a warning and yields an empty list.
            if (transl is string)
            {
                transl = AttachmentTargetDataDTO.FromXML(checkMe as string);//might come marshaled across wcf as a string
                if (transl == null)
                    transl = AttachmentEntityIdentifier.FromXML(checkMe as string);
                if (transl == null)
                    transl = checkMe;
            }
            if (transl is AttachmentTargetDataDTO)
                return GetProcedureIdsFormATDDTO(transl as AttachmentTargetDataDTO);
            else if (transl is AttachmentEntityIdentifier)
                AddToIDList(transl as AttachmentEntityIdentifier, ref loaded);
            else if (transl is string && int.TryParse(transl as string, out int prim))
                loaded.Add(prim);
            else
                log?.Warn("There is no matching type in GetProcedureId request.");

            return loaded;
        }

        /// <summary>
        /// Collects ids from every entity identifier and from TargetData; duplicates are kept.
        /// </summary>
        private List<int> GetProcedureIdsFormATDDTO(AttachmentTargetDataDTO checkMe)
        {
            var loaded = new List<int>();

            foreach (var aei in checkMe.EntityIndentifiers)
            {
                AddToIDList(aei, ref loaded);
            }

            AddToIDList(checkMe.TargetData, ref loaded);

            return loaded;
        }

        private void AddToIDList(AttachmentEntityIdentifier aei, ref List<int> populateMe)
        {
            // The type must be exactly "PROCEDURE" in upper case and the id must parse as an int,
            // so "Procedure"/"12" or "PROCEDURE"/"A12" add nothing.
            if (aei.EntityType == "PROCEDURE" && int.TryParse(aei.EntityId, out int asInt))
                populateMe.Add(asInt);
        }
    }
}

/*
 * Reads and writes FamilyEditAdjustment entity links, which connect an adjustment to an entity,
 * and forwards contact copying between families. Lookups and the copy use the imported
 * eDexEntities EntityLinkRecord and pass a null connection. The insert uses the fully qualified
 * FamilyFile EntityLinkRecord with the caller's connection.
 */
using System.Collections.Generic;
using System.Linq;
using Rallato.Common;
using Rallato.POAssist.eDexEntities;
using Rallato.Persist.Common;


namespace FamilyEdit.Data
{
    public class EntityLinkRecordDao : IEntityLinkRecordDao
    {
        public EntityLinkRecordDao()
        {
        }

        public void CopyContactToNewFamily(int patId, int oldGuarId, int newGuardId, IConnection con)
        {
            EntityLinkRecord.CopyContactToNewFamily(patId, oldGuarId, newGuardId, con);
        }

        /// <summary>
        /// Stores the adjustment as ItemId and the entity as Entityid, with OtherId set to 0 and an
        /// empty Relationship.
        /// </summary>
        public void AddOffsettingAdjustment(int itemId, int entityId, IConnection con)
        {
            new Rallato.PORep.FamilyFile.EntityLinkRecord()
            {
                ItemId = itemId,
                OtherId = 0,
                LinkType = EntityLinkType.FamilyEditAdjustment,
                Entityid = entityId,
                Relationship = string.Empty
            }.Insert(con);
        }

        /// <summary>
        /// Finds the link for adjId, then every link that shares its entity id, and returns their
        /// distinct Patientid values. For example, links with Patientid 7, 7 and 9 give [7, 9]. If
        /// no link is found, the list is empty.
        /// </summary>
        public List<int> GetCurrentEntityLinks(int adjId)
        {
            List<int> entityIds = new List<int>();
            EntityLinkRecord currentEntityLink = EntityLinkRecord.GetContactForPatientid(null, adjId, (int)EntityLinkType.FamilyEditAdjustment);

            if (currentEntityLink != null)
            {
                List<int> patientIds = EntityLinkRecord.GetContactsByEntityIdAndType(null, currentEntityLink.Entityid, (int)EntityLinkType.FamilyEditAdjustment)
                    .Select(c => c.Patientid).ToList();

                entityIds = patientIds.Distinct().ToList();
            }

            return entityIds;
        }

        /// <summary>
        /// Returns true only when a link exists and its Entityid is nonzero; a link whose Entityid
        /// is 0 counts as not found.
        /// </summary>
        public bool WasOffsettingAdjustmentFamilyEdit(int adjId)
        {
            //get an item ID and find an offsettingAdjust
            bool offsetAdjRecordExtFound = false;
            EntityLinkRecord currentEntityLink = EntityLinkRecord.GetContactForPatientid(null, adjId, (int)EntityLinkType.FamilyEditAdjustment);

            if (currentEntityLink != null && currentEntityLink.Entityid != 0)
            {
                offsetAdjRecordExtFound = true;
            }

            return offsetAdjRecordExtFound;
        }
    }
}

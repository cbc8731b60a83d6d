/*
 * Wraps an EntityLinkRecord that holds an entity id, a patient id, a guarantor id, a link type and
 * relationship text. Properties read and write the record directly, and the parameterless
 * constructor starts from a new empty record.
 */
using Rallato.POAssist.Repository;
using Rallato.POAssist.eDexEntities;

namespace Pelnero.Family.Models
{
    public class EntityLink : PersistentWrapperBase<EntityLinkRecord>
    {
        #region Constructors

        public EntityLink()
        { 
            Record = new EntityLinkRecord();  
        }

        public EntityLink(EntityLinkRecord record)
        {
            Record = record;
        }
        #endregion

        #region Properties
        /// <summary>
        /// EntityLinkId reads the same record field as Entityid, so setting Entityid changes it
        /// too.
        /// </summary>
        public int EntityLinkId => Record.Entityid;

        public byte Linktype
        {
            get { return Record.Linktype; }
            set { Record.Linktype = value; }
        }

        public int Entityid
        {
            get { return Record.Entityid; }
            set { Record.Entityid = value; }
        }

        public int Patientid
        {
            get { return Record.Patientid; }
            set { Record.Patientid = value; }
        }

        public int Guarid
        {
            get { return Record.GuarId; }
            set { Record.GuarId = value; }
        }

        public string _relationship
        {
            get { return Record.Relationship; }
            set { Record.Relationship = value; }
        }
        #endregion
    }
}

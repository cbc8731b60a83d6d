/*
 * Maps EntityLink rows, which tie an entity id to an item id under a link type, and offers lookups
 * from either side. The class declares two filters, one on Entityid and Linktype and one on
 * Patientid and Linktype. Each lookup has an overload without a connection that forwards null.
 * LoadAllRecordsTiedToEntityId chains the two lookups: it finds the entity an item belongs to and
 * then returns every link of that entity.
 */
using System.Collections.Generic;

namespace Rallato.PORep.FamilyFile
{
    using Rallato.Persist;
    using Rallato.Persist.Common;
    using Rallato.Common;

	/// <summary>
	/// Entity Link Record
	/// </summary>
    [TableMapping("EntityLink")]
    [DefineFilter("SELBYENTITYIDANDLINKTYPE", "Entityid = ? and Linktype = ? ",
            new string[] { "@Entityid", "@Linktype" })]
    [DefineFilter("SELBYITEMIDANDLINKTYPE", "Patientid = ? and Linktype = ? ",
            new string[] { "@Patientid", "@Linktype" })]
    public class EntityLinkRecord : Persistent
    {
        #region Fields
        // These constants must match the filter names in the DefineFilter attributes exactly,
        // because the attributes repeat the names as literals.
        private const string SELBY_ENTITYID_AND_LINK_TYPE = "SELBYENTITYIDANDLINKTYPE";
        private const string SELBY_ITEMID_AND_LINK_TYPE = "SELBYITEMIDANDLINKTYPE";
        private int _entitylinkid;
        private EntityLinkType _linkType;
        private int _entityid;
        private int _patientid;
        private int _guarantorId;
        private string _relationship;
        #endregion
        #region Constructors and Factories
        public EntityLinkRecord()
        {

        }
        #endregion
        #region DatabaseProperties
        [ColumnMapping("Entitylinkid"), AutoNumber]
        public int Entitylinkid
        {
            get { return _entitylinkid; }
            set
            {
                if (_entitylinkid == value)
                {
                    return;
                }
                // The key setter is the only one that raises KeyValueChanged; the other setters
                // raise Dirty alone.
                this.KeyValueChanged = true;
                this.Dirty = true;
                _entitylinkid = value;
            }

        }
        [ColumnMapping("Linktype")]
        public EntityLinkType LinkType
        {
            get { return _linkType; }
            set
            {
                if (_linkType == value)
                {
                    return;
                }
                this.Dirty = true;
                _linkType = value;
            }

        }
        [ColumnMapping("Entityid")]
        public int Entityid
        {
            get { return _entityid; }
            set
            {
                if (_entityid == value)
                {
                    return;
                }
                this.Dirty = true;
                _entityid = value;
            }

        }
        // ItemId reads and writes the Patientid column, so the item-side filter matches against
        // this property.
        [ColumnMapping("Patientid")]
        public int ItemId
        {
            get { return _patientid; }
            set
            {
                if (_patientid == value)
                {
                    return;
                }
                this.Dirty = true;
                _patientid = value;
            }

        }
        // OtherId is stored in the Guarid column and takes part in neither filter.
        [ColumnMapping("Guarid")]
        public int OtherId
        {
            get { return _guarantorId; }
            set
            {
                if (_guarantorId == value)
                {
                    return;
                }
                this.Dirty = true;
                _guarantorId = value;
            }

        }
        [ColumnMapping("Relationship")]
        public string Relationship
        {
            get { return _relationship; }
            set
            {
                if (_relationship == value)
                {
                    return;
                }
                this.Dirty = true;
                _relationship = value;
            }

        }

        #endregion
        #region Methods

        // Forwards a null connection to the overload below.
        public static EntityCollection<EntityLinkRecord> GetByEntityIdAndLinkType(int entityId, EntityLinkType LinkType)
        {

            return GetByEntityIdAndLinkType(entityId, LinkType, null);
        }

        public static EntityCollection<EntityLinkRecord> GetByEntityIdAndLinkType(int entityId, EntityLinkType LinkType, IConnection con)
        {
            // Arguments follow the order of the filter's placeholders: entity id first, then link
            // type.
            return EntityCollection<EntityLinkRecord>.LoadByFilter(con,
                SELBY_ENTITYID_AND_LINK_TYPE, entityId, LinkType);
        }

        // Forwards a null connection to the overload below.
        public static EntityCollection<EntityLinkRecord> GetByItemIdAndLinkType(int ItemId, EntityLinkType LinkType)
        {
            return GetByItemIdAndLinkType(ItemId, LinkType, null);
        }

        public static EntityCollection<EntityLinkRecord> GetByItemIdAndLinkType(int ItemId, EntityLinkType LinkType, IConnection con)
        {
            return EntityCollection<EntityLinkRecord>.LoadByFilter(con,
                SELBY_ITEMID_AND_LINK_TYPE, ItemId, LinkType);
        }

        // Forwards a null connection to the overload below.
        public static List<EntityLinkRecord> LoadAllRecordsTiedToEntityId(int entityId, EntityLinkType LinkType)
        {
            return LoadAllRecordsTiedToEntityId(entityId, LinkType, null);
        }
        public static List<EntityLinkRecord> LoadAllRecordsTiedToEntityId(int entityId, EntityLinkType LinkType, IConnection con)
        {

            // The id is matched against Patientid, not Entityid, so this finds the links in which
            // the given id sits on the item side.
            EntityCollection<EntityLinkRecord> returnedRecords = GetByItemIdAndLinkType(entityId, LinkType, con);
            List<EntityLinkRecord> loadedRecords = new List<EntityLinkRecord>();
            // With no match the method returns an empty list and runs no second query. When
            // several links match, only the first one's Entityid is used. Example: item 7 is
            // linked under entity 3, and entity 3 has items 7, 8 and 9 of that type, so three
            // records come back, including the one for item 7.
            if (returnedRecords.Count > 0)
            {
                foreach (EntityLinkRecord loadedRecord in GetByEntityIdAndLinkType(returnedRecords[0].Entityid, LinkType, con))
                {
                    loadedRecords.Add(loadedRecord);
                }
            }

            return loadedRecords;


        }
        #endregion
    }
}

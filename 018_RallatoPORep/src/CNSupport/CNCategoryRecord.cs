/*
 * Maps one row of the CnCategory table to an object whose setters record changes for the
 * persistence base class. Rows come in through the id constructor, or all at once through
 * LoadAllTemplateCategories. ToString yields the description, so a list bound to these records
 * shows category names.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Core;

namespace Rallato.PORep.CNSupport
{
    [TableMapping("CnCategory")]
    public class CNCategoryRecord : Persistent
    {
        private int _id;
        private Int16 _imageIndex;
        private int _position;
        private string _description;

        public CNCategoryRecord() { }

        /// <summary>
        /// Fills this instance from the row whose CategoryId equals id, through the persistence
        /// base class.
        /// </summary>
        public CNCategoryRecord(int id)
        {
            Load<CNCategoryRecord>(id);
        }

        [ColumnMapping("CategoryId")]
        [AutoNumber]
        public int Id
        {
            get { return _id; }
            set
            {
                // Only a real change sets Dirty. A key change also sets KeyValueChanged, so the
                // base class can tell that the key itself moved.
                if (_id != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _id = value;
                }
            }
        }

        public Int16 ImageIndex
        {
            get
            {
                return -1;
            }
            set
            {
                if (_imageIndex != value)
                {
                    Dirty = true;
                    _imageIndex = value;
                }
            }
        }

        [ColumnMapping("Position")]
        public int Position
        {
            get { return _position; }
            set
            {
                if (_position != value)
                {
                    Dirty = true;
                    _position = value;
                }
            }
        }

        [ColumnMapping("Descript")]
        public string Description
        {
            get { return _description; }
            set
            {
                if (_description != value)
                {
                    Dirty = true;
                    _description = value;
                }
            }
        }

        public override string ToString()
        {
            // Returns null when no description has been set.
            return Description;
        }

        public static EntityCollection<CNCategoryRecord> LoadAllTemplateCategories()
        {
            return EntityCollection<CNCategoryRecord>.LoadAll();
        }
    }
}

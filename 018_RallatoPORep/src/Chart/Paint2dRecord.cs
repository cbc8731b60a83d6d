/*
 * Maps a PaintX row to an object holding a command count and a raw byte payload. The row is
 * identified by a three-part key: tooth image id, paint category id and surfaces bit mask. The
 * keyed constructors load a row through the base class, optionally on a connection the caller
 * supplies. Each setter marks the record dirty only on a real change, and the three key properties
 * also raise KeyValueChanged.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Core;

namespace Rallato.PORep.Chart
{
/// <summary>
/// Value object that contains data for each tooth paintx item.
/// </summary>
    [TableMapping("PaintX")]
    public class Paint2dRecord : Persistent
    {
        private Int16 _toothImageId;
        private Int16 _paintId;
        private Int16 _surfacesBitMask;
        private Int16 _cmdCount;
        private byte[] _data;

        public Paint2dRecord() { }

        /// <summary>
        /// Delegates with a null connection, leaving the choice of connection to Load.
        /// </summary>
        public Paint2dRecord(Int16 toothImageId, Int16 paintId, Int16 surfacesBitMask) 
            : this(toothImageId, paintId, surfacesBitMask, null)
        {
        }

        public Paint2dRecord(Int16 toothImageId, Int16 paintId, Int16 surfacesBitMask, Connection con)
        {
            // Load receives the key parts in this order: tooth image, paint category, surfaces
            // mask.
            object[] keys = { toothImageId, paintId, surfacesBitMask };

            Load<Paint2dRecord>(keys, con);
        }

        [ColumnMapping("ToothImageId"), KeyColumn]
        public Int16 ToothImageId
        {
            get { return _toothImageId; }
            set
            {
                if (_toothImageId != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _toothImageId = value;
                }
            }
        }



        [ColumnMapping("paintcatetoryid"), KeyColumn]
        public Int16 PaintCategoryId
        {
            get { return _paintId; }
            set
            {
                if (_paintId != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _paintId = value;
                }
            }
        }


        [ColumnMapping("SurfacesBitMask"), KeyColumn]
        public Int16 SurfacesBitMask
        {
            get { return _surfacesBitMask; }
            set
            {
                if (_surfacesBitMask != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _surfacesBitMask = value;
                }
            }
        }

        [ColumnMapping("CmdCount")]
        public Int16 CmdCount
        {
            get { return _cmdCount; }
            set
            {
                if (_cmdCount != value)
                {
                    Dirty = true;
                    _cmdCount = value;
                }
            }
        }

        [ColumnMapping("paintxdata")]
        public byte[] Data
        {
            get { return _data; }
            set
            {
                // Compares array references, not contents. Editing the current array in place and
                // assigning it back leaves Dirty unset, so assign a new array to record a change.
                if (_data != value)
                {
                    Dirty = true;
                    _data = value;
                }
            }
        }
    }
}

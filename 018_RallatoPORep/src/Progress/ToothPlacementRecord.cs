/*
 * Maps the ToothPlace table, which holds four quad values and an X, Y, Z position, all doubles,
 * for each patient and tooth number. PatId and ToothNum together form the key, so the keyed
 * constructor needs both, and changing either one raises KeyValueChanged as well as Dirty. Records
 * for one patient are loaded through the LoadForPatient filter, and a helper deletes a whole
 * collection of them.
 */
using System;
using Rallato.Common;
using Rallato.Common.Mouth;
using Rallato.Persist;
using Rallato.Persist.Common;

namespace Rallato.PORep.Progress
{
    [TableMapping("ToothPlace")]
    [DefineFilter("LoadForPatient", "PatId = ?", "@PatId")]
    public class ToothPlacementRecord : Persistent
    {
        private const string SELBY_PATID = "LoadForPatient";

        private int _patientId;
        private ERallatoToothNumber _toothNumber;
        private double _u;
        private double _i;
        private double _j;
        private double _k;
        private double _x;
        private double _y;
        private double _z;

        public ToothPlacementRecord() { }

        /// <summary>
        /// Both key parts go to the base Load, in PatId then ToothNum order.
        /// </summary>
        public ToothPlacementRecord(int patientId, ERallatoToothNumber toothNumber) { Load<ToothPlacementRecord>(patientId, toothNumber);}

        [ColumnMapping("PatId")]
        [KeyColumn]
        public int PatientId
        {
            get => _patientId;
            set
            {
                // An assignment of the same value leaves both flags unchanged, so re-setting a key
                // is not seen as a key change.
                if (_patientId != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _patientId = value;
                }
            }
        }

        [ColumnMapping("ToothNum")]
        [KeyColumn]
        public ERallatoToothNumber ToothNumber
        {
            get => _toothNumber;
            set
            {
                if (_toothNumber != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _toothNumber = value;
                }
            }
        }

        [ColumnMapping("QuadU")]
        public double U
        {
            get => _u;
            set
            {
                // CompareTo is used instead of !=, so setting NaN over a stored NaN counts as no
                // change, because double.CompareTo treats two NaNs as equal while != between NaNs
                // is true. Positive and negative zero also compare equal, so switching between
                // them leaves Dirty unset.
                if (_u.CompareTo(value) != 0)
                {
                    Dirty = true;
                    _u = value;
                }

            }
        }

        [ColumnMapping("QuadI")]
        public double I
        {
            get => _i;
            set
            {
                if (_i.CompareTo(value) != 0)
                {
                    Dirty = true;
                    _i = value;
                }

            }
        }

        [ColumnMapping("QuadJ")]
        public double J
        {
            get => _j;
            set
            {
                if (_j.CompareTo(value) != 0)
                {
                    Dirty = true;
                    _j = value;
                }

            }
        }

        [ColumnMapping("QuadK")]
        public double K
        {
            get => _k;
            set
            {
                if (_k.CompareTo(value) != 0)
                {
                    Dirty = true;
                    _k = value;
                }

            }
        }

        [ColumnMapping("PositionX")]
        public double X
        {
            get => _x;
            set
            {
                if (_x.CompareTo(value) != 0)
                {
                    Dirty = true;
                    _x = value;
                }

            }
        }

        [ColumnMapping("PositionY")]
        public double Y
        {
            get => _y;
            set
            {
                if (_y.CompareTo(value) != 0)
                {
                    Dirty = true;
                    _y = value;
                }

            }
        }

        [ColumnMapping("PositionZ")]
        public double Z
        {
            get => _z;
            set
            {
                if (_z.CompareTo(value) != 0)
                {
                    Dirty = true;
                    _z = value;
                }

            }
        }

        /// <summary>
        /// Returns every placement row whose PatId equals the patient id, or an empty collection
        /// when the patient has none.
        /// </summary>
        public static EntityCollection<ToothPlacementRecord> GetToothToothPlacementInfoForPatient(IConnection con, int patientId) => EntityCollection<ToothPlacementRecord>.LoadByFilter(SELBY_PATID, patientId);

        /// <summary>
        /// Attempts Delete on every record even after a failure, then clears the collection whether
        /// or not every delete succeeded. With three records where only the second fails, all three
        /// deletes are tried, the collection ends up empty, and the method returns false.
        /// </summary>
        public static bool DeleteToothPlacementRecords(EntityCollection<ToothPlacementRecord> deleteMe)
        {
            bool success = true;

            foreach (ToothPlacementRecord record in deleteMe)
            {
                if (!record.Delete())
                {
                    success = false;
                }
            }
            deleteMe.Clear();

            return success;
        }
    }
}

using System;

using PersistInt = Rallato.Persist;
using Rallato.Common.Mouth;

namespace Rallato.PORep.Progress
{
    /// <summary>
    /// Holds the dentition of a patient
    /// Dentition stored in an array
    /// </summary>
    [PersistInt.TableMapping("Dentition")]
    [PersistInt.DefineFilter(SELBY_PATID, "PatId = ? Order BY Changedate", "@patId")]
    public class DentitionRecord : PersistInt.Persistent , IComparable<DentitionRecord>
    {
        private const string SELBY_PATID = "SelectByPatientId";

        private int _patientId;
        private DateTime _changeDate;
        private byte[] _toothStates;

        /// <summary>
        /// Used for loading
        /// </summary>
        public DentitionRecord()
        {
        }

        /// <summary>
        /// Constructor used to load a specific instance
        /// </summary>
        /// <param name="patientId">ID of patient</param>
        /// <param name="changeDate">date of change</param>
        public DentitionRecord(int patientId, DateTime changeDate)
        {
            // The key is composite, so the arguments go in the order patient ID, then change date.
            Load<DentitionRecord>(patientId, changeDate);
        }


        //>> Methods: Properties to get information

        #region Properties

        [PersistInt.ColumnMapping("Patid"), PersistInt.KeyColumn]
        public int PatientId
        {
            get { return _patientId; }

            set
            {
                if (_patientId != value)
                {
                    this.KeyValueChanged = true;
                    this.Dirty = true;

                    this._patientId = value;

                }
            }
        }

        /// <summary>
        /// ChangeDate is part of the key, so a patient can have one dentition row per change date.
        /// The load filter sorts these rows by this column.
        /// </summary>
        [PersistInt.ColumnMapping("Changedate"), PersistInt.KeyColumn]
        public DateTime ChangeDate
        {
            get { return _changeDate; }

            set
            {
                if (_changeDate != value)
                {
                    this.KeyValueChanged = true;
                    this.Dirty = true;

                    this._changeDate = value;

                }
            }
        }

        /// <summary>
        /// The raw byte array holds one state byte per tooth position. Read and write single teeth
        /// through GetDentitionState and SetDentitionState.
        /// </summary>
        [PersistInt.ColumnMapping("Toothstates")]
        public byte[] USE_GET_SET_TOOTHSTATE_ToothStates
        {
            get { return _toothStates; }

            set
            {
                if (_toothStates != value)
                {
                    this.Dirty = true;

                    this._toothStates = value;

                }
            }
        }
        #endregion

        #region Gets/Sets both property and named version

        /// <summary>
        /// Gets the state of a tooth
        /// </summary>
        /// <param name="pos">Position of tooth</param>
        public EDentitionState GetDentitionState(EToothPosition pos)
        {

            // Tooth positions start at 1 and array slots at 0, so position 1 reads byte 0. An
            // unset array or an out-of-range position throws here.
            return (EDentitionState)this.USE_GET_SET_TOOTHSTATE_ToothStates[((int)pos) - 1];

        }

        /// <summary>
        /// Sets the state of a tooth
        /// </summary>
        /// <param name="pos">Position of tooth</param>
        /// <param name="eDentition">State to set to</param>
        public void SetDentitionState(EToothPosition pos, EDentitionState eDentition)
        {
            // This edits the array in place and the array reference never changes, so the property
            // setter never sees the edit. Dirty has to be raised here by hand.
            if (GetDentitionState(pos) != eDentition)
            {
                this.Dirty = true;
                this.USE_GET_SET_TOOTHSTATE_ToothStates[((int)pos) - 1] = (byte)eDentition;
            }
        }
        #endregion


        //>> Methods: Standard toothstates

        /// <summary>
        /// This creates the record and sets the changedate to min
        /// </summary>
        /// <param name="patientId">ID of patient record is for</param>
        public static DentitionRecord GetStdDentitionRecord(int patientId)
        {
            // The baseline record uses DateTime.MinValue as its change date, so it sorts before
            // every real change through CompareTo.
            DentitionRecord record = new DentitionRecord();

            record.PatientId = patientId;
            record.ChangeDate = DateTime.MinValue;
            // There are 32 slots, one per position, and every slot starts at state 1.
            record.USE_GET_SET_TOOTHSTATE_ToothStates = new byte[32];

            for (int index = 0; index < record.USE_GET_SET_TOOTHSTATE_ToothStates.Length; index++)
            {
                record.USE_GET_SET_TOOTHSTATE_ToothStates[index] = 1;
            }

            return record;
        }

        #region IComparable<DentitionRecord> Members

        public int CompareTo(DentitionRecord other)
        {
            // Records are ordered by change date only. If other is null this throws a
            // NullReferenceException.
            return ChangeDate.CompareTo(other.ChangeDate);
        }

        #endregion
        #region Load By Filter Methods

        public static PersistInt.EntityCollection<DentitionRecord> LoadAllForPatient(int patientId)
        {
            return LoadAllForPatient(null, patientId);
        }

        public static PersistInt.EntityCollection<DentitionRecord> LoadAllForPatient(PersistInt.Core.Connection con, int patientId)
        {
            // Patient ID 0 means "no patient", so this returns an empty collection without running
            // a query.
            if (patientId == 0)
            {
                return PersistInt.EntityCollection<DentitionRecord>.EmptyCollection();
            }

            return PersistInt.EntityCollection<DentitionRecord>.LoadByFilter(con, SELBY_PATID, patientId);
        }

        #endregion
    }
}

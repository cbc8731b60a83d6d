/*
 * Maps payplan rows keyed by patient id, together with the guarantor id, and loads them by patient
 * through the LoadByPatId filter.
 */
using System.Collections.Generic;

namespace Rallato.PORep.FamilyFile
{
    using Rallato.Persist;
    using Rallato.Persist.Common;

    [TableMapping("payplan")]
    [DefineFilter(PayplanRecord.LOAD_BY_PATID, "Patid = ?", new string[] { "@Patid" })]
    public class PayplanRecord : Persistent
    {
        #region Constants
        // DefineFilter uses this constant, so the declared filter name stays in step with
        // LoadByPatId.
        internal const string LOAD_BY_PATID = "LoadByPatId";
        #endregion

        #region Fields
        private int _patientId;
        private int _guarantorId;
        #endregion

        #region Constructors and Factories
        public PayplanRecord()
        {

        }
        #endregion
        #region DatabaseProperties
        [KeyColumn, ColumnMapping("Patid")]
        public int PatientId
        {
            get { return _patientId; }
            set
            {
                // An equal value returns early and raises neither flag; a new patient id raises
                // KeyValueChanged because Patid is the key.
                if (_patientId == value) { return; }
                KeyValueChanged = true;
                Dirty = true;
                _patientId = value;
            }
        }
        [ColumnMapping("Guarid")]
        public int GuarantorId
        {
            get { return _guarantorId; }
            set
            {
                if (_guarantorId == value) { return; }
                Dirty = true;
                _guarantorId = value;
            }
        }

        // Copies the filtered rows into a new list, which stays empty when no row matches. The
        // result is a list even though PatientId is the key column.
        public static List<PayplanRecord> LoadByPatId(int patId, IConnection con)
        {
            List<PayplanRecord> records = new List<PayplanRecord>();
            foreach (PayplanRecord record in EntityCollection<PayplanRecord>.LoadByFilter(
                con, LOAD_BY_PATID, patId))
            {
                records.Add(record);
            }
            return records;
        }
        #endregion
    }
}

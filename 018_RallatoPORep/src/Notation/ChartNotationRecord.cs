/*
 * Maps rows of the Notation table whose NotationType column is fixed at the constant in the
 * attribute. Each row is keyed by patient through the EntityId column and stores its strokes as a
 * raw byte array.
 */
using Rallato.Persist;
using Rallato.Persist.Common;

namespace Rallato.PORep.Notation
{
    [TableMapping("Notation")]
    [ConstantColumnParameter("NotationType", (short)1)]
    public class ChartNotationRecord : Persistent
    {
        private int _patientId;
        private byte[] _notationStrokes;

        public ChartNotationRecord() { }

        public ChartNotationRecord(int patientId) => Load<ChartNotationRecord>(patientId);

        [ColumnMapping("EntityId")]
        [KeyColumn]
        public int PatientId
        {
            get => _patientId;
            set
            {
                if (_patientId != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _patientId = value;
                }
            }
        }

        [ColumnMapping("Strokes")]
        public byte[] NotationStrokes
        {
            get => _notationStrokes;
            set
            {
                // Arrays compare by reference here, so a new array with identical bytes marks the
                // record dirty, while changing bytes inside the current array does not.
                if (_notationStrokes != value)
                {
                    Dirty = true;
                    _notationStrokes = value;
                }
            }
        }
    }
}

/*
 * Holds one account adjustment: the patient, guarantor and provider it belongs to, its amount,
 * adjustment type id, date and note text.
 */
using System;

namespace Brivino.Pos.Entities
{
    public class Adjustment
    {
        public int PatientId { get; set; }
        public int GuarantorId { get; set; }
        public string ProviderId { get; set; }
        public decimal Amount { get; set; }
        public bool IsDorroRix { get; set; }
        public int Id { get; set; }
        public short AdjustmentTypeId { get; set; }
        public DateTime Date { get; set; }
        public string NoteText { get; set; }
    }
}

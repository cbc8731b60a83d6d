/*
 * Wraps an AdjustmentsRecord so callers read and write adjustment fields through typed properties.
 * Each property goes straight to the wrapped record, so a change lands on that record and no copy
 * is kept here. The parameterless constructor starts from a fresh record, and the other wraps a
 * record supplied by the caller.
 */
using System;
using Rallato.POAssist.Repository;
using Rallato.PORep.Finance;

namespace Pelnero.Family.Models
{
    public class Adjustment : PersistentWrapperBase<AdjustmentsRecord>
    {
        public Adjustment()
        {
            Record = new AdjustmentsRecord();
        }

        public Adjustment(AdjustmentsRecord record)
        {
            Record = record;
        }

        public int Id => Record.Id;

        public DateTime CreateDate => Record.CreateDate;

        public DateTime Date
        {
            get { return Record.Date; }
            set { Record.Date = value; }
        }

        public int GuarantorId
        {
            get { return Record.GuarantorId; }
            // Setting GuarantorId also writes the same value into the record's PatientId, so after
            // setting 42 both fields hold 42.
            set { Record.GuarantorId = Record.PatientId = value; }
        }

        public int LinkedToId
        {
            get { return Record.LinkedToId; }
            set { Record.LinkedToId = value; }
        }

        public string ProviderId
        {
            get { return Record.ProviderId; }
            set { Record.ProviderId = value; }
        }

        public decimal Amount
        {
            get { return Record.Amount; }
            set { Record.Amount = value; }
        }

        public bool IsOffsetting
        {
            get { return Record.IsOffsetting; }
            set { Record.IsOffsetting = value; }
        }

        public short TypeId
        {
            get { return Record.DefinitionId; }
            set { Record.TypeId = value; }
        }

        public string Note
        {
            get { return Record.NoteText; }
            set { Record.NoteText = value; }
        }
    }
}

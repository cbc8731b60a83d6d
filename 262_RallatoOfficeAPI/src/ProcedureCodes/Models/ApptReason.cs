/*
 * Wraps an appointment-reason record, exposing its ADA code and name, and keeps a linked
 * ProcedureCode whose ADA code is copied into the record on assignment.
 */
using Rallato.POAssist.Repository;
using Rallato.PORep.Misc;

namespace Rallato.Office.API.ProcedureCodes.Models
{
    public class ApptReason : PersistentWrapperBase<DefAppointmentReasonRecord>
    {
        private ProcedureCode _code;

        public ApptReason(DefAppointmentReasonRecord record, ProcedureCode code)
        {
            // Record must be set before Code, because the Code setter writes the code's ADA code
            // into Record.
            Record = record;
            Code = code;
        }

        public virtual string ADACode
        {
            get => Record.ADACode;
            set => Record.ADACode = value;
        }

        public virtual string Name 
        {
            get => Record.Name; 
            set => Record.Name = value;
        }

        public virtual ProcedureCode Code
        {
            get
            {
                return _code;
            }
            set
            {
                _code = value;
                // A null code is stored but leaves the record's ADA code as it was.
                if(_code != null)
                {
                    ADACode = _code.ADACode;
                }
            }
        }
    }
}

/*
 * Wraps a procedure-code record, exposing its id, description and ADA code, and treats the code as
 * deprecated when the record lists replacement codes.
 */
using System.Collections.Generic;
using System.Linq;
using Rallato.POAssist.Repository;
using Rallato.PORep;

namespace Rallato.Office.API.ProcedureCodes.Models
{
    public class ProcedureCode : PersistentWrapperBase<ProcedureCodeRecord>
    {
        public ProcedureCode(ProcedureCodeRecord record)
        {
            Record = record;

            // Splits on commas without trimming, so "A, B" yields "A" and " B". Null or blank text
            // gives an empty sequence.
            ReplacementCodes = !string.IsNullOrWhiteSpace(Record.ReplacementCode) ? 
                Record.ReplacementCode.Split(',') : Enumerable.Empty<string>();
        }

        public virtual int Id
        {
            get { return Record.CodeId; }
        }

        public virtual string Description
        {
            get { return Record.Description; }
        }

        public virtual string ADACode
        {
            get { return Record.ADACode; }
        }

        public virtual bool IsDeprecated
        {
            get
            {
                // Non-blank text always splits into at least one entry, so it marks the code
                // deprecated.
                return ReplacementCodes?.Any() == true;
            }
        }

        public virtual IEnumerable<string> ReplacementCodes
        {
            get;
        }
    }
}

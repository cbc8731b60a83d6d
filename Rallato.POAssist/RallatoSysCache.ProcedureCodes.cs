using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.PORep;

namespace Rallato.POAssist
{
    public static partial class RallatoSysCache
    {
        static readonly RallatoSysProcedureCodes procedureCodes = new RallatoSysProcedureCodes();

        /// <summary>
        /// The practice's procedure codes (admin.proccode), read once and kept until they are refreshed.
        /// </summary>
        public static RallatoSysProcedureCodes ProcedureCodes
        {
            get { return procedureCodes; }
        }
    }

    /// <summary>The procedure codes of the practice, all of them and by ADA code.</summary>
    public class RallatoSysProcedureCodes
    {
        private readonly object _lock = new object();
        private List<ProcedureCodeRecord> _all;

        /// <summary>Forgets the codes read so far; the next call reads them again.</summary>
        public void Refresh()
        {
            lock (_lock)
                _all = null;
        }

        public IEnumerable<ProcedureCodeRecord> All
        {
            get
            {
                lock (_lock)
                    return _all ?? (_all = ProcedureCodeRecord.Load().ToList());
            }
        }

        /// <summary>The code with this ADA code (case ignored); null where there is none.</summary>
        public ProcedureCodeRecord LookUpByADACode(string adaCode)
        {
            return All.FirstOrDefault(p => string.Equals(p.ADACode, adaCode, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The code with this id; null where there is none.</summary>
        public ProcedureCodeRecord LookUpById(int codeId)
        {
            return All.FirstOrDefault(p => p.CodeId == codeId);
        }
    }
}

/*
 * Groups the multi-code, procedure-code and appointment-reason repositories on one connection,
 * which is also passed to the PersistentUnitOfWork base, so all three work against that same
 * connection.
 */
using Rallato.POAssist.Repository;
using Rallato.Persist.Common;
using Rallato.Persist.Core;

namespace Rallato.Office.API.ProcedureCodes.Data
{
    public class ProcedureCodesUnitOfWork : PersistentUnitOfWork, IProcedureCodesUnitOfWork
    {
        /// <summary>
        /// The parameterless form gets a new connection from Manager and chains to the connection
        /// constructor.
        /// </summary>
        public ProcedureCodesUnitOfWork() : this(Manager.GetNewConnection())
        {
        }

        public ProcedureCodesUnitOfWork(IConnection connection) : base(connection)
        {
            MultiCodes = new MultiCodeRepository(connection);
            ProcedureCodes = new ProcedureCodeRepository(connection);
            ApptReasons = new ApptReasonRepository(connection);
        }

        public MultiCodeRepository MultiCodes
        {
            get;
        }

        public ProcedureCodeRepository ProcedureCodes
        {
            get;
        }

        public ApptReasonRepository ApptReasons
        {
            get;
        }
    }
}

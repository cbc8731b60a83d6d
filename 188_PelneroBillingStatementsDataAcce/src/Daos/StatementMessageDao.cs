/*
 * Reads the billing statement message text from admin.fullnotes, using the row whose notetype
 * matches NoteType.billingStatementNote as a number. When no connection is passed, one is created
 * from Manager. If several rows match, only the first one returned is used. If none match, the
 * result is null.
 */
using Pelnero.BillingStatements.Entities.Daos;
using Rallato.PORep.Misc;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;

namespace Pelnero.BillingStatements.DataAccess.Daos
{
    public class StatementMessageDao : IStatementMessageDao
    {
        public string Load()
        {
            return Load(null);
        }

        public string Load(IConnection connection)
        {
            var connectionParam = connection;
            if (connection == null)
            {
                connectionParam = new Manager().CreateConnection();
            }

            var queryResult = connectionParam.ExecuteSQLQuerySelect<BillingStatementMessage>(
                "SELECT notetype, noteid, notetext " +
                "from admin.fullnotes " +
                "where notetype = " + ((int)NoteType.billingStatementNote));

            if (queryResult.Count <= 0)
            {
                return null;
            }

            return queryResult[0].NoteText;
        }
    }
}

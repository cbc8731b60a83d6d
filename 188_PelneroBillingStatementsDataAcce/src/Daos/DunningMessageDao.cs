using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.Entities.Daos;
using Rallato.Persist.Common;
using Rallato.Persist.Core;

namespace Pelnero.BillingStatements.DataAccess.Daos
{
    /// <summary>
    /// The practice's dunning (reminder) messages, one per kind: admin.options rows of section
    /// "DunningMessages" keyed by the DunningType name. A kind without text has no message.
    /// </summary>
    public class DunningMessageDao : IDunningMessageDao
    {
        private const string Section = "DunningMessages";

        public bool DunningMessageExists(DunningType dunningType)
        {
            return DunningMessageExists(dunningType, null);
        }

        public bool DunningMessageExists(DunningType dunningType, IConnection connection)
        {
            return !string.IsNullOrWhiteSpace(LoadDunningMessage(dunningType, connection));
        }

        public string LoadDunningMessage(DunningType dunningType)
        {
            return LoadDunningMessage(dunningType, null);
        }

        public string LoadDunningMessage(DunningType dunningType, IConnection connection)
        {
            var con = connection ?? new Manager().CreateConnection();
            return con.ExecuteSQLScalarQuery(
                "SELECT optionvalue FROM admin.options WHERE optionsection = ? AND optionkey = ?",
                new SPParamTuple("@section", Section), new SPParamTuple("@key", dunningType.ToString())) as string;
        }
    }
}

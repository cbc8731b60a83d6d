using System.Collections.Generic;
using System.Linq;
using Rallato.Common.Controls.Core;
using Rallato.Controls.Core.DataProviders.Data;
using Rallato.Persist;
using Rallato.Persist.Core;

namespace Rallato.Controls.Core.DataProviders
{
    /// <summary>
    /// Provides Operatory Data from the operatory_view
    /// </summary>
    public class DetailedOperatoryProvider : IOperatoryDataProvider
    {
        #region Implementation of IOperatoryDataProvider

        /// <summary>
        /// Returns a list of Operatory Data.
        /// </summary>
        /// <returns></returns>
        public List<IOperatoryControlData> GetData()
        {
            // A new connection is opened for each call and released with the dao when the block
            // ends.
            using (var dao = new BasicRallatoDao(Manager.GetNewConnection()))
            {
                // Rows are read straight from operatory_view and are not cached, so each call
                // queries again.
                return dao.LoadAll<OperatoryRecord>().ToList<IOperatoryControlData>();
            }
        }

        #endregion
    }
}

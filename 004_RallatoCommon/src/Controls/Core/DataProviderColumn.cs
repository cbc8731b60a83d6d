/*
 * Holds a column name, aspect name and IdentiferName for a data provider column. They are set once
 * in the constructor and cannot be changed from outside afterwards.
 */
using System.Windows.Forms;

namespace Rallato.Common.Controls.Core
{
    public class DataProviderColumn:IDataProviderColumn
    {
        public DataProviderColumn(string columnName, string aspectName, string identiferName)
        {
            ColumnName = columnName;
            this.AspectName = aspectName;
            IdentiferName = identiferName;
        }

        public string ColumnName { get; private set; }

        public string AspectName { get; private set; }

        public string IdentiferName { get; private set; }
    }
}

using System.Collections.Generic;

namespace Rallato.Common.Controls.Core
{
    /// <summary>
    /// Single-column list source. AspectName names the property shown and IdentiferName the key
    /// property.
    /// </summary>
    public interface ISimpleListDataProvider
    {
        List<object> GetData();
        string ColumnName { get; }//the header text
        string AspectName { get; }//any aspect of the object 
        string IdentiferName { get; }//the controlData interface's 'key' column name
    }
}

/*
 * Caches the RecallTypeRecord array from SelectByPatId(0) in a list on the first GetData call, and
 * later calls return that list without querying again. Items are shown by DisplayString and
 * identified by RecallId.
 */
using Rallato.Common.Controls.Core;
using System.Collections.Generic;
using Rallato.PORep;

namespace Rallato.Controls.Core.DataProviders
{
    public class CCTypeDataProvider : ISimpleListDataProvider
    {
        private List<object> _data;
        public string AspectName
        {
            get { return "DisplayString"; }
        }

        public string ColumnName
        {
            get { return "Select Continuing Care Types"; }
        }

        public string IdentiferName
        {
            get { return "RecallId"; }
        }

        public List<object> GetData()
        {
            if (_data == null)
            {
                _data = new List<object>();
                var arr = RecallTypeRecord.SelectByPatId(0);
                _data.AddRange(arr);
            }
            return _data;
        }
    }
}

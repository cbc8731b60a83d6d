/*
 * Loads every DefBillingTypeRecord through EntityCollection on the first GetData call and keeps
 * that list for the life of the provider. Records added afterwards are not seen until a new
 * provider is created.
 */
using Rallato.Common.Controls.Core;
using System.Collections.Generic;
using System.Linq;
using Rallato.PORep.Misc;
using Rallato.Persist;

namespace Rallato.Controls.Core.DataProviders
{
    public class BillingTypeDataProvider : ISimpleListDataProvider
    {
        private List<object> _data;
        public string AspectName
        {
            get { return "NumberedDescription"; }
        }

        public string ColumnName
        {
            get { return "Select Billing Types"; }
        }

        public string IdentiferName
        {
            get { return "DefId"; }
        }

        public List<object> GetData()
        {
            if (_data == null)
            {
                // The query only casts each loaded record; nothing is filtered or reordered.
                _data = new List<object>(from DefBillingTypeRecord supDefRec in EntityCollection<DefBillingTypeRecord>.LoadAll() select supDefRec);
            }
            return _data;
        }
    }
}

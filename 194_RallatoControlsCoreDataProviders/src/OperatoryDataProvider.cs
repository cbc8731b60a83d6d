/*
 * Returns every RscOpRecord loaded through EntityCollection, with RscId as both shown text and
 * identifier.
 */
using Rallato.Common.Controls.Core;
using System.Collections.Generic;
using Rallato.PORep.Misc;
using Rallato.Persist;

namespace Rallato.Controls.Core.DataProviders
{
    public class OperatoryDataProvider : ISimpleListDataProvider
    {
        public string AspectName
        {
            get { return "RscId"; }
        }

        public string ColumnName
        {
            get { return "Operatory"; }
        }

        public string IdentiferName
        {
            get { return "RscId"; }
        }

        public List<object> GetData()
        {
            // A fresh list on every call, so callers can change it without affecting one another.
            List<object> data = new List<object>();
            var opD   = EntityCollection<RscOpRecord>.LoadAll();
            data.AddRange(opD);
            return data;
        }
    }
}

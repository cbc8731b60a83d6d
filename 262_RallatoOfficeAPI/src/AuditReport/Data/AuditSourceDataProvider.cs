/*
 * Builds the rows for a simple list of audit categories. Every EAuditCategory value except REWAdd
 * becomes a tuple: Item1 is the value's string form, shown under the "Audit Category" column, and
 * Item2 is the enum value itself, which identifies the row.
 */
namespace Rallato.Office.API.AuditReport.Data
{
    using System;
    using System.Collections.Generic;
    using Rallato.Common.Controls.Core;
    using Rallato.Common.Helpers;
    using Rallato.LegacyReports.Data;

    public class AuditSourceDataProvider :
        ISimpleListDataProvider
    {
        #region ISimpleListDataProvider Members

        public string ColumnName
        {
            get { return "Audit Category"; }
        }
        
        public string AspectName
        {
            get { return "Item1"; }
        }
        
        public string IdentiferName
        {
            get { return "Item2"; }
        }
        
        public List<object> GetData()
        {
            List<object> values = new List<object>();

            foreach (object value in Enum.GetValues(typeof(EAuditCategory)))
            {
                // REWAdd is skipped, so it never appears among the offered categories.
                if ((EAuditCategory)value == EAuditCategory.REWAdd)
                {
                    continue;
                }

                values.Add(new Tuple<string, EAuditCategory>(EnumHelper.StringValue<object>(value), (EAuditCategory)value));
            }

            return values;
        }

        #endregion
    }
}

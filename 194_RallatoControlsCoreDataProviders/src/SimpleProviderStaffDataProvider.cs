/*
 * Adapts ProviderStaffDataProvider to ISimpleListDataProvider by copying the filtered users into a
 * List<object>, with ProviderId as both shown text and identifier.
 */
using Rallato.Common.Controls.Core;
using Rallato.Common.Progress;
using System.Collections.Generic;

namespace Rallato.Controls.Core.DataProviders
{
    public class SimpleProviderStaffDataProvider : ProviderStaffDataProvider, ISimpleListDataProvider
    {
        public SimpleProviderStaffDataProvider(EUserFilter eFilter)
            : base(eFilter)
        {
        }

        #region Implementation of ISimpleListDataProvider

        public string AspectName
        {
            get { return "ProviderId"; }
        }

        public string ColumnName
        {
            get { return "Prov ID"; }
        }

        public string IdentiferName
        {
            get { return "ProviderId"; }
        }

        /// <summary>
        /// Explicit implementation: only callers holding the object as ISimpleListDataProvider get
        /// this list, while the class's own GetData still returns List&lt;IProviderControlData&gt;.
        /// A new copy is built on each call.
        /// </summary>
        List<object> ISimpleListDataProvider.GetData()
        {
            var returnList = new List<object>();
            returnList.AddRange(base.GetData());

            return returnList;
        }

        #endregion
    }
}

using Rallato.Common.Finance;
using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Common.Controls.Core;
using Rallato.PORep.Finance;
using Rallato.Persist;

namespace Rallato.Controls.Core.DataProviders
{
    /// <summary>
    /// Payment type pick list, cached after the first load.
    /// </summary>
    public class PaymentTypeDataProvider : ISimpleListDataProvider
    {
        private List<object> _data;
        public string AspectName
        {
            get { return "Description"; }
        }

        public string ColumnName
        {
            get { return "Payment Types"; }
        }

        public string IdentiferName
        {
            get { return "Id"; }
        }

        public List<object> GetData()
        {
            if (_data == null)
            {
                _data = new List<object>(from PaymentTypeRecord supDefRec in EntityCollection<PaymentTypeRecord>.LoadAll() select supDefRec);
            }
            return _data;
        }

        /// <summary>
        /// Returns PaymentTypeId of the first Payment Type.
        /// This is to be called only at the creation of the first Payment Type. 
        /// Do not call this or at any other time as setting Payment Type Id to 0 is an invalid value check in the Payment table.
        /// </summary>
        /// <returns></returns>
        public short GetDefaultPaymentTypeId()
        {
            // This uses the cached list, so a payment type added after the first load is not seen
            // by this instance.
            var datas = GetData();
            if (datas != null && datas.Count > 0)
                return (datas[0] as PaymentTypeRecord).Id;
            // 0 is returned only when no payment types exist.
            return 0;
        }

        /// <summary>
        /// Linear search over the cached list; null when no entry matches.
        /// </summary>
        public IPaymentType FindById(byte Id)
        {
            foreach (IPaymentType pt in GetData())
            {
                if(pt.Id == Id)
                    return pt;
            }
            return null;
        }
    }
}

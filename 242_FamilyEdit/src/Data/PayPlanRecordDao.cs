/*
 * Loads the pay plan records for a patient, wraps each in its own DAO, and lets callers change a
 * plan's guarantor and save it with Update.
 */
using System.Collections.Generic;
using Rallato.Persist.Common;
using Rallato.PORep.FamilyFile;

namespace FamilyEdit.Data
{
    public class PayPlanRecordDao : IPayPlanRecordDao
    {
        private  PayplanRecord _payPlanRecord;

        public int GuarId
        {
            // Changes only the held record until Update is called.
            set { _payPlanRecord.GuarantorId = value; }
            get { return _payPlanRecord.GuarantorId; }
        }

        public List<IPayPlanRecordDao> GetPayPlanRecords( int patId, IConnection con)
        {
            var payPlanRecordDaos = new List<IPayPlanRecordDao>();
            // An instance created with new has no record; only the instances returned here can be
            // read or updated.
            var payPlanRecords = PayplanRecord.LoadByPatId(patId, con);
            foreach (var payPlanRecord in payPlanRecords)
            {
                IPayPlanRecordDao pp = new PayPlanRecordDao()
                    {
                        _payPlanRecord = payPlanRecord
                    };
                payPlanRecordDaos.Add(pp);
            }
            return payPlanRecordDaos;
        }

        public bool Update(IConnection con)
        {
            return _payPlanRecord.Update(con);
        }
    }
}

using System.Linq;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.PORep;

namespace Rallato.POAssist.Finance
{
    /// <summary>
    /// A guarantor's payment agreement (the agreement-type row of admin.pmtagree for that
    /// guarantor); a guarantor without one gets a new, unsaved agreement.
    /// </summary>
    public partial class PaymentAgreement
    {
        private PmtAgreeRecord record;

        public PaymentAgreement(int guarId)
        {
            record = EntityCollection<PmtAgreeRecord>.LoadByFilter("LoadByGuarId", guarId).FirstOrDefault()
                     ?? new PmtAgreeRecord { GuarId = guarId };
        }

        /// <summary>The saved card the agreement's payments are charged to (0 for none).</summary>
        public int CreditCardTokenId
        {
            get { return record.CreditCardTokenId; }
            set { record.CreditCardTokenId = value; }
        }

        /// <summary>Writes the agreement's changes on the caller's connection.</summary>
        public DBOpResult DbUpdate(IConnection connection)
        {
            return new DBOpResult(record.Update(connection) ? EDBResult.Success : EDBResult.Failed);
        }
    }
}

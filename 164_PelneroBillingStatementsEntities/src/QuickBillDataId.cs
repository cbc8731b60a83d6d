/*
 * Implements IDataId with an account ID and password. IsNew is fixed at construction, and the
 * parameterless constructor sets it to false.
 */
using System.Security;
using Brivino.Core.Entities;

namespace Pelnero.BillingStatements.Entities
{
    public class QuickBillDataId : IDataId
    {
        public QuickBillDataId() => IsNew = false;

        public QuickBillDataId(bool isNew) => IsNew = isNew;

        public string AccountId { get; set; }

        public string Password { get; set; }

        public bool IsNew { get; }
    }
}

/*
 * Identifies a product registration by name, with IsNew fixed at construction and read-only
 * afterwards.
 */
using Brivino.Core.Entities;

namespace Pelnero.Common.Entities
{
    public class ProductRegistrationDataId : IDataId
    {
        public string ProductName { get; set; }

        public ProductRegistrationDataId(bool isNew)
        {
            IsNew = isNew;
        }

        public bool IsNew { get; }
    }
}

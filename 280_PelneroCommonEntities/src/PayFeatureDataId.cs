/*
 * Identifies a pay feature by name; IsNew always reports false.
 */
using Brivino.Core.Entities;

namespace Pelnero.Common.Entities
{
    public class PayFeatureDataId : IDataId
    {
        public bool IsNew { get { return false; } }

        public string PayFeatureName { get; set; }
    }
}

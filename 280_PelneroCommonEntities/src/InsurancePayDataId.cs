/*
 * Identifies insurance pay settings by carrier id and pay feature name, with the settings id fixed
 * to a constant string.
 */
using Brivino.Core.Entities;

namespace Pelnero.Common.Entities
{
    public class InsurancePayDataId : IDataId
    {
        public bool IsNew { get; set; }
        public int CarrierId { get; set; }

        public string SettingsId
        {
            get { return "DorroRix"; }
        }

        public string PayFeatureName { get; set; }
    }
}

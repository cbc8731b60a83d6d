/*
 * Holds the user name, password and API key for data services, plus an IsNew flag.
 */
using Brivino.Core.Entities;

namespace Rallato.PaymentImport.Entities
{
    public class DataServicesSettings : IDataId
    {
        public DataServicesSettings()
        {
            IsNew = false;
        }
     
        public DataServicesSettings(bool isNew)
        {
            IsNew = isNew;
        }

        #region Properties

        public string UserName { get; set; }

        public string Password { get; set; }

        public string ApiKey { get; set; }

        /// <summary>
        /// IsNew has no setter, so only a constructor can set it; the parameterless one leaves it
        /// false.
        /// </summary>
        public bool IsNew { get; }

        #endregion

        public override string ToString()
        {
            // Password is left out of the text; for example, key "k1" and user "u1" give "k1 u1".
            return $"{ApiKey} {UserName}";
        }
    }
}

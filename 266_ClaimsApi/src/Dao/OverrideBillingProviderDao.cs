/*
 * Chooses which provider string to use for the billing name and address from integer settings read
 * through RegFuncs. It also returns an override name when one is turned on. The practice admin
 * contact is read once and cached per instance until ClearPracticeRecord is called.
 */
using ClaimsApi.Dao_Interfaces;
using Rallato.PORep.Practice;
using Rallato.Persist.Common;
using Rallato.Shared.Nondb;

namespace ClaimsApi.Dao
{
    public class OverrideBillingProviderDao : IOverrideBillingProviderDao
    {
        private PracticeRecord practiceRecord;

        public string GetBillingProvider(string billingProvider, string renderingProvider, string paytoProvider)
        {
            // A setting of 3 returns the stored ID string. Any value other than 1, 2 or 3 falls to
            // the default and returns billingProvider.
            var value = RegFuncs.ReadInfInt("GENERAL", "OBPName_Prov", 0);

            //0 = billingProvider
            //1 = renderingProvider
            //2 = paytoProvider
            //3 = ID section
            switch (value)
            {
                case 3:
                    return RegFuncs.GetInfString("GENERAL", "OBPName_Prov_ID", string.Empty);
                case 2:
                    return paytoProvider;
                case 1:
                    return renderingProvider;
                default:
                    return billingProvider;
            }
        }

        public string GetUseNonProvider()
        {
            string nonProviderOverride = string.Empty;

            //1 = Yes
            //0 = No
            if (RegFuncs.ReadInfInt("GENERAL", "OBPName_Prov_UseName", 0) == 1)
            {
                nonProviderOverride = RegFuncs.GetInfString("GENERAL", "OBPName_Prov_Name", "");
            }

            return nonProviderOverride;
        }

        public string GetAddressProvider(string billingProvider, string renderingProvider, string payToProvider)
        {
            // Uses the same 0 to 3 scheme as GetBillingProvider, but with the address setting and
            // its own stored ID string.
            var value = RegFuncs.ReadInfInt("GENERAL", "OBPAddress_Prov", 0);
            //0 = BillingProvider
            //1 = RenderingProvider
            //2 = PayToProvider
            //3 = ID section

            switch(value)
            {
                case 3:
                    return RegFuncs.GetInfString("GENERAL", "OBPAddress_Prov_ID", string.Empty);
                case 2:
                    return payToProvider;
                case 1:
                    return renderingProvider;
                default:
                    return billingProvider;
            }
        }

        public string GetAdminContact(string defaultProvider, IConnection connection)
        {
            // The connection is used only to build the first PracticeRecord. Later calls reuse the
            // cached record and ignore the connection argument.
            if (practiceRecord == null)
            {
                practiceRecord = new PracticeRecord(connection);
            }

            if (string.IsNullOrEmpty(practiceRecord.AdminContact))
            {
                return defaultProvider;
            }

            return practiceRecord.AdminContact;
        }

        /// <summary>
        /// Drops the cached record so the next GetAdminContact call reads the practice again.
        /// </summary>
        public void ClearPracticeRecord()
        {
            practiceRecord = null;
        }
    }
}
